namespace Prisarix.AgentChat.Answers;

using System.Collections.Immutable;
using System.Threading;
using System.Threading.Tasks;
using Prisarix.AgentChat.Products;

/// <summary>
/// The tools an answer works with: the tools of one call are taken together from several sources.
/// </summary>
internal interface IToolSource
{
    /// <summary>
    /// Guidance for the instructions turn, or an empty string when there is none.
    /// </summary>
    string Instructions { get; }

    /// <summary>
    /// The tools of the answer as they were at its start.
    /// </summary>
    ImmutableArray<ToolDescription> Tools { get; }

    /// <summary>
    /// The description the source holds now or null when the tool no longer exists or could not be asked.
    /// </summary>
    /// <param name="name">The name of the tool.</param>
    Task<ToolDescription?> FindCurrentAsync(string name);

    /// <summary>
    /// Calls a tool the source offers with checked arguments.
    /// </summary>
    /// <param name="call">The tool call.</param>
    /// <param name="stop">The signal canceling the call.</param>
    /// <returns>The result of the call.</returns>
    Task<ToolResult> CallAsync(ToolCall call, CancellationToken stop);
}
