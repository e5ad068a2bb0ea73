namespace Prisarix.AgentChat.Answers;

using System.Collections.Immutable;
using System.Threading;
using System.Threading.Tasks;
using Prisarix.AgentChat.Compaction;
using Prisarix.AgentChat.Conversations;
using Prisarix.AgentChat.Products;

/// <summary>
/// Brings a conversation inside the working space of its model before the request with it is sent.
/// </summary>
internal interface IContextCompactor
{
    /// <summary>
    /// Removes the parts that are no longer needed from the conversation until what remains fits
    /// the working room of the model.
    /// </summary>
    /// <param name="conversation">The conversation of the answer.</param>
    /// <param name="system">The instructions sent with the request.</param>
    /// <param name="tools">The tools sent with the request.</param>
    /// <param name="budget">The working space of the model for the request.</param>
    /// <param name="stop">The signal asking to stop.</param>
    /// <returns>The task of the submission.</returns>
    Task BeforeRequestAsync(Conversation conversation, string system, ImmutableArray<ToolDescription> tools, CompactionBudget budget, CancellationToken stop);
}
