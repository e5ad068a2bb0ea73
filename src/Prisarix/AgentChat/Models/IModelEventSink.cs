namespace Prisarix.AgentChat.Models;

/// <summary>
/// Receives the events of a model request in the order of the request.
/// </summary>
internal interface IModelEventSink
{
    /// <summary>
    /// A fragment of the answer text.
    /// </summary>
    /// <param name="text">The fragment.</param>
    void OnTextDelta(string text);

    /// <summary>
    /// A fragment of an activity shown to the user while the model works: the thinking summary
    /// from the model or its first words on a tool call.
    /// </summary>
    /// <param name="text">The fragment to show for the activity.</param>
    void OnThinkingDelta(string text);

    /// <summary>
    /// The request is complete with the complete reply.
    /// </summary>
    /// <param name="reply">The reply.</param>
    void OnReply(ModelReply reply);

    /// <summary>
    /// The request attempt failed with a temporary error and is tried again after a pause.
    /// </summary>
    /// <param name="attempt">The number of the attempt that failed, counted from one.</param>
    /// <param name="attempts">The number of attempts made in all.</param>
    void OnRetry(int attempt, int attempts);
}
