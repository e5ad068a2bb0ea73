/*
 * Relay launch settings: installed path, arguments, stdio command, folder, error log, marker name,
 * readiness timeout and a not-installed message.
 */
using System;
using System.Collections.Immutable;

namespace Prisarix.CAE.AiBridge.Relay;

public interface IHttpRelaySetup
{
    string Installed { get; }
    ImmutableArray<string> Arguments { get; }
    string StdioCommand { get; }
    string Folder { get; }
    string ErrorLog { get; }
    string MarkerName { get; }
    TimeSpan ReadyTimeout { get; }
    string NotInstalledMessage { get; }
}
