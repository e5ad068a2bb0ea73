using System.Collections.Generic;
using Prisarix.Common.Guard;

namespace Prisarix.CAE.Mcp.Relay;

/// <summary>
/// Remembers failed calls to notice that the same one fails twice <b>unchanged</b> — the signal
/// that one more try would be guesswork, so the agent is told to stop.
/// </summary>
internal sealed class RepeatedFailures {
    private readonly int _remembered;
    private readonly Queue<string> _calls = new();
    private readonly object _lock = new();

    public RepeatedFailures(int remembered) {
        _remembered = remembered;
    }

    /// <summary>
    /// True when the identical call is among the remembered failures — and remembers this one either way.
    /// </summary>
    public bool Repeats(string failedCall) {
        lock (_lock) {
            // A null call is remembered but never counts as a repeat, so calls without a key never
            // stop the agent.
            bool repeated = failedCall != null && _calls.Contains(failedCall);
            _calls.Enqueue(failedCall);
            // Keeps at most the last remembered failures; with 3, a fourth failure pushes out the
            // oldest.
            if (_calls.Count > _remembered) _calls.Dequeue();
            return repeated;
        }
    }
}
