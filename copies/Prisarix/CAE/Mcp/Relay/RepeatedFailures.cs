using System.Collections.Generic;

namespace Prisarix.CAE.Mcp.Relay;

/// <summary>The calls that have just failed, to tell a bridge that no tool can tell what is wrong.</summary>
internal sealed class RepeatedFailures(int remembered)
{
        private readonly Queue<string> _calls = [];
        private readonly object _lock = new();

        /// <summary>Remembers a call as failed, and tells whether it comes after the same call failed.</summary>
        public bool Repeats(string failedCall)
        {
                lock (_lock)
                {
                        // A null call is remembered like any other but is never counted as a
                        // repeat.
                        var repeats = failedCall is not null && _calls.Contains(failedCall);
                        _calls.Enqueue(failedCall);
                        // Only the last "remembered" calls are kept; with 3, the fourth failure
                        // pushes out the first.
                        if (_calls.Count > remembered)
                                _calls.Dequeue();
                        return repeats;
                }
        }
}
