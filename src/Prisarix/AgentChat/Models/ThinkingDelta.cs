/*
 * Holds one non-null piece of model reasoning, which can be read only through ApplyTo.
 */
namespace Prisarix.AgentChat.Models;

/// <summary>An incremental piece of model reasoning (adaptive thinking).</summary>
internal sealed record ThinkingDelta : ModelEvent
{
    public ThinkingDelta(string text)
    {
        Guard.ThrowIf.Argument.IsNull(text);
        Text = text;
    }

    private string Text { get; }

    internal override void ApplyTo(IModelEventSink sink)
    {
        Guard.ThrowIf.Argument.IsNull(sink);
        // Goes to OnThinkingDelta rather than OnTextDelta, so the sink can tell reasoning from
        // answer text.
        sink.OnThinkingDelta(Text);
    }
}
