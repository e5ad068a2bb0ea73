namespace Prisarix.AgentChat.Models;

/// <summary>
/// Decodes one kind of a streamed reply into the events of the model.
/// </summary>
internal interface IModelStreamParser
{
    /// <summary>
    /// Tells whether the streamed reply is complete.
    /// </summary>
    bool IsDone { get; }

    /// <summary>
    /// Applies one event of the streamed reply and gives the events of the model.
    /// </summary>
    /// <param name="serverSentEvent">The event of the streamed reply.</param>
    /// <returns>The events of the model from the applied event.</returns>
    ModelEvent Apply(ServerSentEvent serverSentEvent);

    /// <summary>
    /// Gives the reply of the request built from the complete streamed reply.
    /// </summary>
    /// <returns>The reply of the request.</returns>
    ModelReply Complete();
}
