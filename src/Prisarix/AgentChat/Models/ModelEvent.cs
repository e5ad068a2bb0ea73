namespace Prisarix.AgentChat.Models;

/// <summary>
/// A semantic event emitted during a model turn.
/// </summary>
internal abstract record ModelEvent
{
    /// <summary>
    /// Routes this event onto the matching <see cref="IModelEventSink"/> method.
    /// </summary>
    internal abstract void ApplyTo(IModelEventSink sink);
}
