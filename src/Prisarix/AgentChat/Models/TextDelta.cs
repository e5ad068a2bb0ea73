/*
 * Holds one non-null piece of assistant text, which can be read only through ApplyTo.
 */
namespace Prisarix.AgentChat.Models;

/// <summary>An incremental piece of assistant text.</summary>
internal sealed record TextDelta : ModelEvent
{
    public TextDelta(string text)
    {
        Guard.ThrowIf.Argument.IsNull(text);
        Text = text;
    }

    private string Text { get; }

    internal override void ApplyTo(IModelEventSink sink)
    {
        Guard.ThrowIf.Argument.IsNull(sink);
        // Passes the text on unchanged, so an empty string is still delivered.
        sink.OnTextDelta(Text);
    }
}
