/*
 * Lets the model fetch one picture out of an attached file by naming the file and the picture's
 * number. CallAsync reads the JSON arguments and gathers the attachments with pictures from the
 * conversation's user messages. It takes the last attachment whose name matches, ignoring case,
 * then the picture whose Number equals the requested number. ShowAsync prepares that picture and
 * returns it with a success text. Each failed step returns an error text filled from the texts'
 * templates. The static Describe and HasImages let callers describe the tool or check for pictures
 * without building an instance.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Globalization;
using System.Linq;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using Prisarix.AgentChat.Attachments;
using Prisarix.AgentChat.Conversations;
using Prisarix.AgentChat.Hosting;
using Prisarix.AgentChat.Products;
using Prisarix.Common.Guard;

namespace Prisarix.AgentChat.Answers;

/// <summary>
/// Lets the model view a picture found inside an attached file.
/// </summary>
internal sealed class AttachedImageTool : IToolSource {
    /// <summary>
    /// The invariant name the model uses to call the tool.
    /// </summary>
    public const string Name = "view_attached_image";

    /// <summary>
    /// The schema asks for a string file and an integer number of at least 1, but CallAsync checks
    /// both kinds again itself and does not rely on the model honouring the schema.
    /// </summary>
    private const string InputSchema =
        "{\"type\":\"object\",\"properties\":{" +
        "\"file\":{\"type\":\"string\"}," +
        "\"number\":{\"type\":\"integer\",\"minimum\":1}" +
        "},\"required\":[\"file\",\"number\"]}";

    private readonly Conversation _conversation;
    private readonly ImagePreparation _images;
    private readonly AttachedImageTexts _texts;
    private readonly IChatLog _log;

    public AttachedImageTool(
        Conversation conversation,
        ImagePreparation images,
        AttachedImageTexts texts,
        IChatLog log) {
        ThrowIf.Argument.IsNull(conversation, nameof(conversation));
        ThrowIf.Argument.IsNull(images, nameof(images));
        ThrowIf.Argument.IsNull(texts, nameof(texts));
        ThrowIf.Argument.IsNull(log, nameof(log));
        _conversation = conversation;
        _images = images;
        _texts = texts;
        _log = log;
        // Tools is fixed at construction, so FindCurrentAsync only ever finds this one
        // description.
        Tools = Describe(texts);
    }

    public string Instructions => "";

    public ImmutableArray<ToolDescription> Tools { get; }

    /// <summary>
    /// Describes the image tool without the conversation that supplies the images it reads.
    /// </summary>
    public static ImmutableArray<ToolDescription> Describe(AttachedImageTexts texts) {
        ThrowIf.Argument.IsNull(texts, nameof(texts));
        return ImmutableArray.Create(
            new ToolDescription(
                Name,
                "",
                texts.Tool,
                InputSchema,
                ToolAnnotations.None with { ReadOnlyHint = true }));
    }

    /// <summary>
    /// True when the conversation holds an attached file with pictures inside.
    /// </summary>
    /// <remarks>
    /// The files attached to the question count as well as those already in the conversation.
    /// </remarks>
    public static bool HasImages(Conversation conversation, ImmutableArray<Attachment> questionAttachments) {
        ThrowIf.Argument.IsNull(conversation, nameof(conversation));
        // A default ImmutableArray would throw inside Any, so it is rejected up front.
        ThrowIf.Argument.IsStructNotInitialized(!questionAttachments.IsDefault, nameof(questionAttachments));
        // CallAsync searches only the conversation's entries, so the question's attachments must
        // be in the conversation before the model calls the tool.
        return questionAttachments.Any(HasDocumentImages) ||
            conversation.Entries.OfType<UserMessageEntry>().Any(entry => entry.Attachments.Any(HasDocumentImages));
    }

    public Task<ToolDescription?> FindCurrentAsync(string name) {
        ThrowIf.Argument.IsNull(name, nameof(name));
        // Matching is ordinal and case-sensitive, unlike the file-name lookup in CallAsync.
        return Task.FromResult(Tools.FirstOrDefault(tool => string.Equals(tool.Name, name, StringComparison.Ordinal)));
    }

    public async Task<ToolResult> CallAsync(ToolCall call, CancellationToken stop) {
        ThrowIf.Argument.IsNull(call, nameof(call));
        using JsonDocument arguments = JsonDocument.Parse(call.Arguments);
        JsonElement root = arguments.RootElement;
        // A missing or non-string file value becomes an empty name instead of throwing, and the
        // lookup below then goes on with that name.
        string name = root.TryGetProperty("file", out JsonElement fileProperty) &&
            fileProperty.ValueKind == JsonValueKind.String ? fileProperty.GetString() ?? "" : "";
        List<Attachment> attachments = [
            .. _conversation.Entries.OfType<UserMessageEntry>()
                .SelectMany(entry => entry.Attachments)
                .Where(HasDocumentImages)];
        // LastOrDefault makes the most recent copy win: if report.pdf was attached in the first
        // and third messages, the third message's copy is used.
        Attachment? attachment = attachments.LastOrDefault(
            candidate => string.Equals(
                candidate.Name,
                name,
                StringComparison.OrdinalIgnoreCase));
        if (attachment is null) {
            // The error lists every distinct candidate name once, compared ignoring case and
            // quoted, e.g. "a.pdf", "b.docx".
            string names = string.Join(
                ", ",
                attachments.Select(candidate => candidate.Name).Distinct(StringComparer.OrdinalIgnoreCase)
                    .Select(fileName => "\"" + fileName + "\""));
            return ToolResult.Error(TextTemplate.Fill(
                _texts.FileMissing,
                ("name", name),
                ("files", names)));
        }
        bool hasNumber = root.TryGetProperty("number", out JsonElement numberProperty);
        // The number must be a JSON number that fits an Int32, so 2.5 or "3" gives no image. It is
        // matched against each picture's Number, not used as a position in the list.
        DocumentImage? image = hasNumber &&
            numberProperty.ValueKind == JsonValueKind.Number &&
            numberProperty.TryGetInt32(out int number)
            ? attachment.DocumentImages.FirstOrDefault(candidate => candidate.Number == number)
            : null;
        if (image is null) {
            // The error repeats the raw argument, so a string "3" is reported with its quotes and
            // a missing number as an empty value.
            string count = attachment.DocumentImages.Length.ToString(CultureInfo.InvariantCulture);
            return ToolResult.Error(TextTemplate.Fill(
                _texts.NumberMissing,
                ("name", attachment.Name),
                ("count", count),
                ("number", hasNumber ? numberProperty.GetRawText() : "")));
        }
        return await ShowAsync(attachment.Name, image, stop).ConfigureAwait(false);
    }

    /// <summary>
    /// Shared by HasImages and CallAsync so both agree on which attachments count as holding
    /// pictures.
    /// </summary>
    private static bool HasDocumentImages(Attachment attachment) =>
        !attachment.DocumentImages.IsEmpty;

    /// <summary>
    /// Fits one picture and answers with it, or with the reason it cannot be sent.
    /// </summary>
    private async Task<ToolResult> ShowAsync(string name, DocumentImage image, CancellationToken cancellationToken) {
        // number is reused below for the width and height, while text keeps the picture's own
        // number for the messages.
        int number = image.Number;
        string text = number.ToString(CultureInfo.InvariantCulture);
        // Prepare runs on the thread pool, off the caller's context, and the token also cancels
        // the task if it has not started yet.
        Task<ChatImage> preparation = Task.Run(() => _images.Prepare(image.Data, cancellationToken), cancellationToken);
        ChatImage chatImage;
        try {
            chatImage = await preparation.ConfigureAwait(false);
            number = chatImage.Width;
            string width = number.ToString(CultureInfo.InvariantCulture);
            number = chatImage.Height;
            string height = number.ToString(CultureInfo.InvariantCulture);
            return ToolResult.Success(TextTemplate.Fill(
                _texts.Shown,
                ("number", text),
                ("name", name),
                ("width", width),
                ("height", height))) with { Images = ImmutableArray.Create(chatImage) };
        } catch (Exception exception) when (exception is not OperationCanceledException) {
            // Any failure except cancellation is logged with the full exception and returned to
            // the model as an Unreadable error, while cancellation propagates to the caller.
            _log.Write($"Image {text} of '{name}' cannot be prepared: {exception}");
            return ToolResult.Error(TextTemplate.Fill(
                _texts.Unreadable,
                ("number", text),
                ("name", name)));
        }
    }
}
