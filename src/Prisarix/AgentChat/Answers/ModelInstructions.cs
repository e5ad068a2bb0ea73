using System.Collections.Generic;
using System.Globalization;
using Prisarix.AgentChat.Conversations;
using Prisarix.AgentChat.Memory;
using Prisarix.Common.Guard;

namespace Prisarix.AgentChat.Answers;

/// <summary>
/// Composes the instructions that accompany one request to the model.
/// </summary>
internal sealed class ModelInstructions {
    private const string PartSeparator = "\n\n";

    private readonly string _chatInstructions;
    private readonly string _productInstructions;
    private readonly MemoryTexts _texts;
    private readonly int _maxCharacters;

    public ModelInstructions(
        string chatInstructions,
        string productInstructions,
        MemoryTexts texts,
        int maxCharacters) {
        ThrowIf.Argument.IsNull(chatInstructions, nameof(chatInstructions));
        ThrowIf.Argument.IsNull(productInstructions, nameof(productInstructions));
        ThrowIf.Argument.IsNull(texts, nameof(texts));
        ThrowIf.Argument.NegativeOrZero(maxCharacters, nameof(maxCharacters));
        _chatInstructions = chatInstructions;
        _productInstructions = productInstructions;
        _texts = texts;
        _maxCharacters = maxCharacters;
    }

    /// <summary>
    /// Joins the instructions with the memory snapshots that are not blank.
    /// </summary>
    public string Compose(ConversationMemory memory) {
        ThrowIf.Argument.IsNull(memory, nameof(memory));
        List<string> parts = [
            ChatInstructions.Compose(_chatInstructions, _productInstructions)];
        AddPart(parts, _texts.ProductHeading, memory.Product.Snapshot);
        AddPart(parts, _texts.ProjectHeading, memory.Project.Snapshot);
        return string.Join(PartSeparator, parts);
    }

    /// <summary>
    /// Renews the snapshot against the deltas the conversation holds and composes the result.
    /// </summary>
    public string ForRequest(Conversation conversation) {
        ThrowIf.Argument.IsNull(conversation, nameof(conversation));
        // The snapshot is renewed before composing so the request carries memory up to the latest
        // entries.
        conversation.Memory.RenewSnapshot(conversation.LastSummary, conversation.EntriesAfterSummary);
        return Compose(conversation.Memory);
    }

    /// <summary>
    /// Describes the designer's change back to the model that must remember it.
    /// </summary>
    public string DescribeChange(DesignerChange change) {
        ThrowIf.Argument.IsNull(change, nameof(change));
        List<string> parts = [];
        MemoryText? product = change.Product;
        if (product is not null) {
            parts.Add(DescribePart(_texts.ProductHeading, product));
        }
        MemoryText? project = change.Project;
        if (project is not null) {
            parts.Add(DescribePart(_texts.ProjectHeading, project));
        }
        // A change to only one heading describes just that one; a blank text is stated as empty
        // rather than left out.
        return TextTemplate.Fill(_texts.Changed, "instructions", string.Join(PartSeparator, parts));
    }

    private void AddPart(List<string> parts, string heading, MemoryText? text) {
        if (text is not null && !text.IsBlank) {
            parts.Add(Part(heading, text));
        }
    }

    private string DescribePart(string heading, MemoryText text) =>
        text.IsBlank ? heading + "\n" + _texts.Empty : Part(heading, text);

    private string Part(string heading, MemoryText text) =>
        heading + "\n" + Cut(text.Text.TrimEnd('\n'));

    /// <summary>
    /// Shortens the text to the model's limit, cutting at a line break when one is close.
    /// </summary>
    private string Cut(string text) {
        if (text.Length <= _maxCharacters) {
            return text;
        }
        // Searches back from the limit for a line break; a break at index 0 or none means a hard
        // cut at the limit.
        int cut = text.LastIndexOf('\n', _maxCharacters);
        int at = cut > 0 ? cut : _maxCharacters;
        // Steps back one character so a surrogate pair is never split.
        if (char.IsHighSurrogate(text[at - 1])) {
            at--;
        }
        string number = TextTemplate.Fill(
            _texts.Truncated,
            "limit",
            _maxCharacters.ToString(CultureInfo.InvariantCulture));
        // Example: limit 100, last break at 80, keeps the first 80 characters and then the
        // truncation notice.
        return text[..at].TrimEnd('\n') + "\n" + number;
    }
}
