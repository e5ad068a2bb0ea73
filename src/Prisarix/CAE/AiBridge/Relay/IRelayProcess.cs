/*
 * Starts a process from a path and arguments and returns an optional id, which IsAlive and Stop
 * take later.
 */
using System.Collections.Immutable;

namespace Prisarix.CAE.AiBridge.Relay;

public interface IRelayProcess
{
    int? Start(string path, ImmutableArray<string> arguments);
    bool IsAlive(int processId);
    void Stop(int processId, string path);
}
