/*
 * Builds the feed row for a user question from its text and attachments: the factory derives the
 * attachment names to show and a flat list of image rows, then hands both to a private
 * constructor.
 */
using System.Collections.Immutable;
using System.Linq;
using Prisarix.AgentChat.Conversations;

namespace Prisarix.AgentChat.Presentation.Feed;

/// <summary>
/// Вопрос в ленте: текст, имена приложенных документов и изображения из них.
/// Из журнала изображения приходят уже с миниатюрами.
/// </summary>
internal sealed class QuestionViewModel : FeedItemViewModel {

    internal static QuestionViewModel From(string text, ImmutableArray<Attachment> attachments) {
        Guard.ThrowIf.Argument.IsNull(text);
        // A default ImmutableArray cannot be enumerated, so it is refused up front; an empty array
        // is accepted and yields no names or images.
        Guard.ThrowIf.Argument.IsStructNotInitialized(!attachments.IsDefault, nameof(attachments));

        // Only attachments with non-empty text are named; an attachment with empty Text still
        // contributes its images below.
        var names = attachments.Where(static attachment => attachment.Text.Length > 0)
            .Select(static attachment => attachment.Name).ToImmutableArray();
        // Images are flattened in attachment order, each tagged with its attachment's name; for
        // example, attachments holding two and one images give three rows.
        var images = attachments.SelectMany(
            static attachment => attachment.Images.Select(image => new ImageViewModel(attachment.Name, image))).ToImmutableArray();

        return new(text, names, images);
    }

    private QuestionViewModel(string text, ImmutableArray<string> attachments, ImmutableArray<ImageViewModel> images) {
        Text = text;
        Attachments = attachments;
        Images = images;
    }

    public string Text { get; }

    public bool HasText => !string.IsNullOrWhiteSpace(Text);

    public ImmutableArray<string> Attachments { get; }

    public ImmutableArray<ImageViewModel> Images { get; }
}
