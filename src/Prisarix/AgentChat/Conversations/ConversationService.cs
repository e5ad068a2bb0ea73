using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.RegularExpressions;
using Prisarix.AgentChat.Json;
using Prisarix.AgentChat.Products;
using Prisarix.AgentChat.Search;

namespace Prisarix.AgentChat.Conversations;

/// <summary>
/// One project's folder inside a product's folder.
/// </summary>
internal sealed class ProjectFolder
{
    private const string JournalFileName = "conversation.jsonl";
    private const string InstructionsFileName = "instructions.md";
    private const string ArchiveFolderName = "archive";

    internal ProjectFolder(ProductFolder product, ChatProject project)
    {

        Guard.ThrowIf.Argument.IsNull(product);
        Guard.ThrowIf.Argument.IsNull(project);
        Product = product;
        Project = project;
        // The folder name comes from the hashed key, so the key itself never has to be a valid
        // file name.
        Path = System.IO.Path.Combine(product.Path, HashKey(project.Key));
    }

    public ProductFolder Product { get; }

    public ChatProject Project { get; }

    /// <summary>
    /// Gets the path of the folder, containing <c>conversation.jsonl</c>, <c>instructions.md</c>, and the <c>archive</c> subfolder.
    /// </summary>
    public string Path { get; }

    /// <summary>
    /// Gets the path of the work journal.
    /// </summary>
    public string JournalFile => JournalFileIn(Path);

    /// <summary>
    /// Gets the path of the instructions file.
    /// </summary>
    public string InstructionsFile => System.IO.Path.Combine(Path, InstructionsFileName);

    /// <summary>
    /// Gets the path of the archive folder.
    /// </summary>
    public string ArchiveFolder => ArchiveFolderIn(Path);

    /// <summary>
    /// Finds a free file name in the archive folder for the journal saved at <paramref name="time"/>.
    /// </summary>
    public string FindFreeArchiveFile(DateTimeOffset time)
    {
        // Invariant culture keeps the name stable across locales; e.g. a save at 2024-03-05
        // 14:07:09 gives "conversation-20240305T140709".
        var name = "conversation-" + time.ToString("yyyyMMdd'T'HHmmss", CultureInfo.InvariantCulture);
        var file = System.IO.Path.Combine(ArchiveFolder, name + ".jsonl");
        var number = 2;
        // A name already taken gets -2, -3, and so on added; the check and later creation are
        // separate steps, so the name is only free when checked.
        while (File.Exists(file))
        {
            file = System.IO.Path.Combine(ArchiveFolder, name + "-" + number.ToString(CultureInfo.InvariantCulture) + ".jsonl");
            number++;
        }
        return file;
    }

    /// <summary>
    /// Gets the path of the work journal in the project folder at <paramref name="projectPath"/>.
    /// </summary>
    internal static string JournalFileIn(string projectPath)
    {
        Guard.ThrowIf.Argument.IsNull(projectPath);
        return System.IO.Path.Combine(projectPath, JournalFileName);
    }

    /// <summary>
    /// Gets the path of the archive folder in the project folder at <paramref name="projectPath"/>.
    /// </summary>
    internal static string ArchiveFolderIn(string projectPath)
    {
        Guard.ThrowIf.Argument.IsNull(projectPath);
        return System.IO.Path.Combine(projectPath, ArchiveFolderName);
    }

    /// <summary>
    /// Gets a 32-character hexadecimal name for the folder of the project with key <paramref name="projectKey"/>;
    /// the key is upper-cased first, so that keys differing only in case give the same name.
    /// </summary>
    private static string HashKey(string projectKey)
    {
        // Upper-casing before hashing maps keys that differ only in case to the same folder.
        var hash = SHA256.HashData(Encoding.UTF8.GetBytes(projectKey.ToUpperInvariant()));
        // Only the first 16 of the 32 hash bytes are kept, which gives 32 lowercase hex
        // characters.
        return Convert.ToHexString(hash, 0, 16).ToLowerInvariant();
    }
}

/// <summary>
/// Builds a model-facing dialogue from journal parts, deciding for every part whether to send or to omit it.
/// </summary>
internal sealed class ProjectionBuilder
{
    private readonly ModelTexts _texts;
    private readonly bool _seesImages;
    private readonly int _firstSentImage;
    private readonly ImmutableArray<ChatMessage>.Builder _messages = ImmutableArray.CreateBuilder<ChatMessage>();
    private readonly ImmutableArray<ToolResultEntry>.Builder _results = ImmutableArray.CreateBuilder<ToolResultEntry>();
    private int _imageNumber;

    /// <summary>
    /// Creates a builder.
    /// </summary>
    /// <param name="texts">The model-facing texts.</param>
    /// <param name="seesImages">The model sees images.</param>
    /// <param name="firstSentImage">The number, from zero in transcript order, of the image that starts the part sent to the model.</param>
    public ProjectionBuilder(ModelTexts texts, bool seesImages, int firstSentImage)
    {
        Guard.ThrowIf.Argument.IsNull(texts);
        _texts = texts;
        _seesImages = seesImages;
        _firstSentImage = firstSentImage;
    }

    /// <summary>
    /// Adds a plain text of the user.
    /// </summary>
    public void AddUserText(string text)
    {
        Guard.ThrowIf.Argument.IsNull(text);
        // Tool results collected before this text must be placed ahead of it as their own message.
        CloseResults();
        _messages.Add(new UserMessage(text));
    }

    /// <summary>
    /// Adds a question: its text, and the texts of its attachments.
    /// </summary>
    public void AddQuestion(string text, ImmutableArray<Attachment> attachments)
    {
        Guard.ThrowIf.Argument.IsNull(text);
        Guard.ThrowIf.Argument.IsStructNotInitialized(!attachments.IsDefault, nameof(attachments));
        AddQuestion(text, attachments, sendsImages: true);
    }

    /// <summary>
    /// Adds a message of the earlier history: its text with a truncation note, and its attachments, without sending their images.
    /// </summary>
    public void AddEarlierQuestion(EarlierMessage message)
    {
        Guard.ThrowIf.Argument.IsNull(message);
        // The truncation note goes on before the question is built, so it follows the message
        // text; its images are never sent.
        AddQuestion(WithTruncationNote(message.Text, message.OmittedLength, _texts.MessageTruncated), message.Attachments, sendsImages: false);
    }

    /// <summary>
    /// Adds a turn of the assistant.
    /// </summary>
    public void AddAssistant(AssistantTurn turn)
    {
        Guard.ThrowIf.Argument.IsNull(turn);
        // Tool results collected before this turn must be placed ahead of it as their own message.
        CloseResults();
        _messages.Add(new AssistantMessage(turn));
    }

    /// <summary>
    /// Adds a tool result; its images that the model does not see or that are over the budget are replaced by a note.
    /// </summary>
    public void AddToolResult(ToolResultEntry result)
    {
        Guard.ThrowIf.Argument.IsNull(result);
        if (!_seesImages)
        {
            // A result without images is passed through untouched, so the omitted note never
            // appears on results that had nothing to omit.
            _results.Add(result.Images.IsEmpty ? result : WithNote(result, ImmutableArray<ChatImage>.Empty, _texts.AttachedImages.ResultOmitted));
        }
        else
        {
            var images = ImmutableArray.CreateBuilder<ChatImage>();
            foreach (var image in result.Images)
            {
                if (TakeImage())
                {
                    images.Add(image);
                }
            }
            // The note is added only if some image was dropped; a result whose images all pass is
            // kept as the same instance.
            _results.Add(images.Count == result.Images.Length ? result : WithNote(result, images.ToImmutable(), _texts.AttachedImages.ResultOverBudget));
        }
    }

    /// <summary>
    /// Builds the dialogue.
    /// </summary>
    public ImmutableArray<ChatMessage> Build()
    {
        // Results collected since the last user or assistant message would otherwise be lost at
        // the end of the dialogue.
        CloseResults();
        return _messages.ToImmutable();
    }

    private void AddQuestion(string text, ImmutableArray<Attachment> attachments, bool sendsImages)
    {
        var parts = new QuestionParts();
        foreach (var attachment in attachments)
        {
            AddAttachment(parts, attachment, sendsImages);
        }
        // A blank question text adds no part, so a question with only attachments gets just their
        // texts and images.
        if (!string.IsNullOrWhiteSpace(text))
        {
            parts.AddText(text);
        }
        // Pending results are closed only after the attachments were framed, but before the
        // question is added, so they always come before the question that follows them.
        CloseResults();
        _messages.Add(parts.Build());
    }

    private void AddAttachment(QuestionParts parts, Attachment attachment, bool sendsImages)
    {
        // An attachment with empty text adds no framed text, but its images are still handled
        // below.
        if (attachment.Text.Length != 0)
        {
            parts.AddText(Frame(attachment));
        }
        foreach (var image in attachment.Images)
        {
            // This check comes before sendsImages, so when the model sees no images,
            // earlier-history images get the omitted note rather than the over-budget note, and no
            // image is counted.
            if (!_seesImages)
            {
                parts.AddText(TextTemplate.Fill(_texts.ImageOmitted, "name", attachment.Name));
            }
            else if (sendsImages && TakeImage())
            {
                parts.AddText(TextTemplate.Fill(_texts.Image, "name", attachment.Name));
                parts.AddImage(image);
            }
            else
            {
                parts.AddText(TextTemplate.Fill(_texts.ImageOverBudget, "name", attachment.Name));
            }
        }
    }

    /// <summary>
    /// Builds a copy of the result with the given images and the note added to its model content; this does not change the kept entry.
    /// </summary>
    private static ToolResultEntry WithNote(ToolResultEntry result, ImmutableArray<ChatImage> images, string note) =>
        new(result.Answer, result.ToolUseId, result.ToolName, result.IsError, result.Content, result.ModelContent + "\n" + note)
        {
            Images = images,
        };

    /// <summary>
    /// Counts every image offered while the model sees images, whether sent or not, so
    /// _firstSentImage drops the earliest ones in transcript order; e.g. with _firstSentImage 3,
    /// the first three images get the over-budget note and the fourth onward are sent.
    /// </summary>
    private bool TakeImage() => _imageNumber++ >= _firstSentImage;

    /// <summary>
    /// Gets the framed text of the attachment to send, with its truncation note and, if the model does not see images, a note that its images are omitted.
    /// </summary>
    private string Frame(Attachment attachment)
    {
        var text = WithTruncationNote(attachment.Text, attachment.OmittedLength, _texts.AttachmentTruncated);
        // Uses DocumentImages, not Images, so the note covers images inside the document's text;
        // Images are handled one by one in AddAttachment.
        if (!_seesImages && !attachment.DocumentImages.IsEmpty)
        {
            text += "\n" + _texts.AttachedImages.Omitted;
        }
        // The values are filled in one regex pass, so braces inside the attachment text or name
        // are not taken as placeholders.
        return TextTemplate.Fill(_texts.Attachment, [
            ("name", attachment.Name),
            ("text", text)
        ]);
    }

    /// <summary>
    /// Gets the text with the note added after it, if it is shortened.
    /// </summary>
    private static string WithTruncationNote(string text, int omittedLength, string note) =>
        omittedLength == 0 ? text : text + "\n" + TextTemplate.Fill(note, "count", omittedLength.ToString(CultureInfo.InvariantCulture));

    /// <summary>
    /// Puts the collected results into one entry and clears the collection.
    /// </summary>
    private void CloseResults()
    {
        // No empty results message is ever added, so calling this between consecutive user or
        // assistant messages is harmless.
        if (_results.Count == 0)
        {
            return;
        }
        _messages.Add(new ToolResultsMessage(_results.ToImmutable()));
        _results.Clear();
    }

    /// <summary>
    /// Collects the parts of a user message; consecutive texts are joined with an empty line between.
    /// </summary>
    private sealed class QuestionParts
    {
        public void AddText(string text)
        {
            Guard.ThrowIf.Argument.IsNull(text);
            _texts.Add(text);
        }

        public void AddImage(ChatImage image)
        {
            Guard.ThrowIf.Argument.IsNull(image);
            // Texts gathered so far are joined into one part before the image, keeping text and
            // image in the order they were added.
            CloseText();
            _parts.Add(new ImageContent(image));
        }

        public UserMessage Build()
        {
            CloseText();
            return new UserMessage(_parts.ToImmutable());
        }

        private void CloseText()
        {
            if (_texts.Count == 0)
            {
                return;
            }
            // Consecutive texts become one part; e.g. an attachment frame and the question text
            // give "frame\n\nquestion".
            _parts.Add(new TextContent(string.Join("\n\n", _texts)));
            _texts.Clear();
        }

        private readonly ImmutableArray<UserContent>.Builder _parts = ImmutableArray.CreateBuilder<UserContent>();
        private readonly List<string> _texts = [];
    }
}

/// <summary>
/// Data of a provider, kept for the programming interface it belongs to.
/// </summary>
internal sealed record ProviderData
{
    /// <summary>
    /// Name of the Anthropic programming interface.
    /// </summary>
    public const string AnthropicApi = "anthropic";

    /// <summary>
    /// Name of the GigaChat programming interface.
    /// </summary>
    public const string GigaChatApi = "gigachat";

    /// <param name="api">The name of the programming interface the content belongs to.</param>
    /// <param name="content">The content.</param>
    public ProviderData(string api, string content)
    {
        Guard.ThrowIf.Argument.IsNull(api);
        Guard.ThrowIf.Argument.IsNull(content);
        Api = api;
        Content = content;
    }

    public string Api { get; }

    public string Content { get; }

    internal void WriteTo(Utf8JsonWriter writer)
    {
        Guard.ThrowIf.Argument.IsNull(writer);
        writer.WriteStartObject();
        writer.WriteString("api", Api);
        writer.WriteString("content", Content);
        writer.WriteEndObject();
    }

    internal static ProviderData ReadFrom(JsonElement element) => new(
        element.GetRequiredString("api"), element.GetRequiredString("content"));
}

/// <summary>
/// Question of the user with its attachments.
/// </summary>
/// <remarks>The question must not be blank when there are no attachments.</remarks>
internal sealed record Question
{
    /// <param name="text">The text of the question.</param>
    /// <param name="attachments">The attached files.</param>
    /// <exception cref="ArgumentException">The question has neither text nor files.</exception>
    public Question(string text, ImmutableArray<Attachment> attachments)
    {
        Guard.ThrowIf.Argument.IsNull(text);
        Guard.ThrowIf.Argument.IsStructNotInitialized(!attachments.IsDefault, nameof(attachments));
        // Text is checked with IsNullOrWhiteSpace, so whitespace-only text counts as blank and
        // needs at least one attachment.
        if (string.IsNullOrWhiteSpace(text) && attachments.IsEmpty)
        {
            throw new ArgumentException("The question has neither text nor files.", nameof(text));
        }
        Text = text;
        Attachments = attachments;
    }

    public string Text { get; }

    public ImmutableArray<Attachment> Attachments { get; }

    /// <summary>
    /// Gets a value indicating whether <c>this</c> and <paramref name="other"/> are equal.
    /// </summary>
    /// <param name="other">Another instance for the comparison.</param>
    public bool Equals(Question? other) =>
        other is not null &&
        string.Equals(Text, other.Text, StringComparison.Ordinal) &&
        Attachments.SequenceEqual(other.Attachments);

    /// <summary>
    /// Uses only the attachment count, not their contents, so it stays consistent with the
    /// SequenceEqual used in Equals.
    /// </summary>
    public override int GetHashCode() => HashCode.Combine(Text, Attachments.Length);
}

/// <summary>
/// The summary of the earlier conversation.
/// </summary>
internal sealed record SummaryEntry : JournalEntry
{
    /// <summary>
    /// Name of the entry type.
    /// </summary>
    internal const string TypeName = "summary";

    /// <param name="coversThrough">The number of the last covered entry.</param>
    /// <param name="text">The text of the summary.</param>
    /// <param name="model">The model with which the summary was made.</param>
    public SummaryEntry(int coversThrough, string text, ModelId model)
    {
        Guard.ThrowIf.Argument.IsNull(text);
        Guard.ThrowIf.Argument.IsNull(model);
        CoversThrough = coversThrough;
        Text = text;
        Model = model;
    }

    public int CoversThrough { get; }

    public string Text { get; }

    private ModelId Model { get; }

    /// <inheritdoc/>
    public override void Accept(IJournalEntryVisitor visitor)
    {
        Guard.ThrowIf.Argument.IsNull(visitor);
        visitor.Visit(this);
    }

    internal override string Type => TypeName;

    /// <summary>
    /// A summary counts for no model length, and AddTo and WriteTranscript add nothing, so its text
    /// reaches the model only through ToPastMessage.
    /// </summary>
    internal override int ModelLength => 0;

    internal override PastMessage ToPastMessage() => PastMessage.Summary(Text);

    internal override void WriteTranscript(StringBuilder builder)
    {
    }

    internal override void WriteTo(Utf8JsonWriter writer)
    {
        Guard.ThrowIf.Argument.IsNull(writer);
        writer.WriteNumber("coversThrough", CoversThrough);
        writer.WriteString("text", Text);
        writer.WritePropertyName("model");
        Model.WriteTo(writer);
    }

    internal override void AddTo(ProjectionBuilder builder)
    {
    }

    /// <summary>
    /// Reading throws if coversThrough or model is missing, or if coversThrough is not a 32-bit
    /// integer.
    /// </summary>
    internal static SummaryEntry ReadFrom(JsonElement element) => new(
        element.GetProperty("coversThrough").GetInt32(),
        element.GetRequiredString("text"),
        ModelId.ReadFrom(element.GetProperty("model")));
}

/// <summary>
/// A text of the user.
/// </summary>
internal sealed record TextContent : UserContent
{
    public TextContent(string text)
    {
        Guard.ThrowIf.Argument.IsNull(text);
        Text = text;
    }

    public string Text { get; }

    /// <inheritdoc/>
    internal override void Accept(IUserContentVisitor visitor)
    {
        Guard.ThrowIf.Argument.IsNull(visitor);
        visitor.Visit(this);
    }
}

/// <summary>
/// Filling of model-facing text templates.
/// </summary>
internal static class TextTemplate
{
    private static readonly Regex Placeholder = new(@"\{(\w+)\}", RegexOptions.CultureInvariant);

    /// <summary>
    /// Gets <paramref name="template"/> with its placeholder <paramref name="name"/> replaced by <paramref name="value"/>.
    /// </summary>
    public static string Fill(string template, string name, string value)
    {
        Guard.ThrowIf.Argument.IsNull(template);
        Guard.ThrowIf.Argument.IsNull(name);
        Guard.ThrowIf.Argument.IsNull(value);
        // Replaces every occurrence of the placeholder, ordinal and case-sensitive; other
        // placeholders stay as they are.
        return template.Replace("{" + name + "}", value);
    }

    /// <summary>
    /// Gets <paramref name="template"/> with all its placeholders filled with the given values; a placeholder with no value is kept as it is.
    /// </summary>
    public static string Fill(string template, params (string Name, string Value)[] values)
    {
        Guard.ThrowIf.Argument.IsNull(template);
        Guard.ThrowIf.Argument.IsNull(values);
        return Placeholder.Replace(template, match =>
        {
            foreach (var (name, value) in values)
            {
                // The first pair with a matching name wins, so a duplicate name later in the list
                // is ignored.
                if (name == match.Groups[1].Value)
                {
                    return value;
                }
            }
            // An unknown placeholder is kept literally, braces included.
            return match.Value;
        });
    }
}

/// <summary>
/// Token counts of one model call.
/// </summary>
internal sealed record TokenUsage(int InputTokens, int OutputTokens, int CacheReadTokens, int CacheWriteTokens)
{
    /// <summary>
    /// Gets a usage of no tokens.
    /// </summary>
    public static TokenUsage None { get; } = new(0, 0, 0, 0);

    /// <summary>
    /// Gets the total number of tokens of input, including read and written cache.
    /// </summary>
    public int TotalInputTokens => InputTokens + CacheReadTokens + CacheWriteTokens;

    internal void WriteTo(Utf8JsonWriter writer)
    {
        Guard.ThrowIf.Argument.IsNull(writer);
        writer.WriteStartObject();
        writer.WriteNumber("inputTokens", InputTokens);
        writer.WriteNumber("outputTokens", OutputTokens);
        writer.WriteNumber("cacheReadTokens", CacheReadTokens);
        writer.WriteNumber("cacheWriteTokens", CacheWriteTokens);
        writer.WriteEndObject();
    }

    /// <summary>
    /// All four counts are required; a missing property throws instead of defaulting to zero.
    /// </summary>
    internal static TokenUsage ReadFrom(JsonElement element) => new(
        element.GetProperty("inputTokens").GetInt32(),
        element.GetProperty("outputTokens").GetInt32(),
        element.GetProperty("cacheReadTokens").GetInt32(),
        element.GetProperty("cacheWriteTokens").GetInt32());
}
