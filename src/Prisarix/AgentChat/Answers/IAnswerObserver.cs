namespace Prisarix.AgentChat.Answers;

using Prisarix.AgentChat.Models;

/// <summary>
/// The view of an answer for the client: answer text is added as the model writes it, which
/// may start over repeatedly while an answer request is retried.
/// </summary>
internal interface IAnswerObserver
{
    /// <summary>
    /// An attempt at an answer request started: whatever the client shows of the answer so far
    /// is taken back for the new attempt.
    /// </summary>
    void OnRequestStarted();

    /// <summary>
    /// An answer text the model wrote.
    /// </summary>
    /// <param name="text">The text to add to the answer.</param>
    void OnTextDelta(string text);

    /// <summary>
    /// A public summary of how the model works, such as the thinking summary from the model or
    /// its first words on a tool call.
    /// </summary>
    /// <param name="text">The text to show for the activity.</param>
    void OnThinkingDelta(string text);

    /// <summary>
    /// A request attempt failed with a temporary error and is tried again after a pause.
    /// </summary>
    /// <param name="attempt">The number of the attempt that failed, counted from one.</param>
    /// <param name="attempts">The number of attempts made in all.</param>
    void OnRequestRetry(int attempt, int attempts);
}
