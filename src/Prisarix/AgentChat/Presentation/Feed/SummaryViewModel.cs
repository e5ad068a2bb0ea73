/*
 * Holds the text of a conversation summary as one feed row; null text is refused.
 */
namespace Prisarix.AgentChat.Presentation.Feed;

/// <summary>Сводка беседы в ленте.</summary>
internal sealed class SummaryViewModel : FeedItemViewModel {
    internal SummaryViewModel(string text) {
        Guard.ThrowIf.Argument.IsNull(text);
        Text = text;
    }

    public string Text { get; }
}
