using System;
using System.Collections.Generic;
using System.Linq;


namespace Prisarix.AgentChat.Presentation.Feed;


/// <summary>
///     Selects the row that a tool result completes.
/// </summary>
internal static class ToolResultMatch
{
    /// <summary>
    ///     Returns the running row with the identifier. Otherwise, the last row with the identifier.
    /// </summary>
    internal static T? FindCall<T>(IEnumerable<T> calls, string toolUseId, Func<T, string> idOf, Func<T, ToolCallState> stateOf) where T : class
    {
        Guard.ThrowIf.Argument.IsNull(calls);
        Guard.ThrowIf.Argument.IsNull(toolUseId);
        Guard.ThrowIf.Argument.IsNull(idOf);
        Guard.ThrowIf.Argument.IsNull(stateOf);

        // Ids compare ordinally. The matches are materialized once so that both searches below
        // reuse them.
        var matches = calls.Where(call => string.Equals(idOf(call), toolUseId, StringComparison.Ordinal)).ToList();

        // Returns null when no row has the id. If the id was reused, the first running row wins;
        // otherwise the newest finished row is returned.
        return matches.FirstOrDefault(call => stateOf(call).IsRunning) ?? matches.LastOrDefault();
    }
}
