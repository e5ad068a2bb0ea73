namespace Prisarix.AgentChat.Answers;

using System.Collections.Immutable;
using System.Threading;
using System.Threading.Tasks;
using Prisarix.AgentChat.Conversations;

/// <summary>
/// The questions the client asks the user while an answer is made.
/// </summary>
internal interface IAnswerQuestions
{
    /// <summary>
    /// Asks whether the user agrees to a call of a confirmed tool.
    /// </summary>
    /// <param name="confirmation">The tool and the arguments at hand for an administrator.</param>
    /// <param name="cancellationToken">The signal asking to stop the answer.</param>
    /// <returns>Whether the user agreed.</returns>
    Task<bool> ConfirmCallAsync(ToolConfirmation confirmation, CancellationToken cancellationToken);

    /// <summary>
    /// Asks whether the user wants the answer to go on after the limit of tool calls was
    /// reached.
    /// </summary>
    /// <param name="callCount">The number of the tool calls made so far in the conversation.</param>
    /// <param name="cancellationToken">The signal asking to stop the answer.</param>
    /// <returns>Whether the user agreed to go on.</returns>
    Task<bool> ContinueAfterCallLimitAsync(int callCount, CancellationToken cancellationToken);

    /// <summary>
    /// The questions answers were left waiting while the client was not connected.
    /// </summary>
    /// <returns>The waiting messages ready to put at the end of a reply.</returns>
    ImmutableArray<Question> TakeWaitingMessages();
}
