using System.Collections.Immutable;
using System.Linq;
using System.Text;
using System.Text.Json;
using Prisarix.AgentChat.Search;

namespace Prisarix.AgentChat.Conversations;

/// <summary>
/// One journal entry: conversation metadata, a user or assistant message, a
/// tool result, or a usage record.
/// </summary>
/// <remarks>
/// Serialization is explicit rather than reflection-based, because JSONL is
/// the frozen persisted format: a reordered property would silently break
/// old journals, while an unrecognized <see cref="Type"/> is read as an
/// unknown entry instead of failing the read.
/// </remarks>

internal abstract record JournalEntry
{
    /// <summary>
    /// Gets the entry's <c>type</c> discriminator in the journal.
    /// </summary>
    internal abstract string Type { get; }

    /// <summary>
    /// Gets the entry's length in the model input (MemoryDesign.md §4.1.1):
    /// the text it contributes there, in characters — the part a backup can
    /// turn over once the entry is excluded.
    /// </summary>
    internal abstract int ModelLength { get; }

    /// <summary>
    /// Gets the images the entry carries into the model input — every image a
    /// user message attaches (DesignDecisions.md §6.6.10).
    /// </summary>
    internal virtual ImmutableArray<ChatImage> ModelImages => [];

    /// <summary>
    /// Gets the model input room the entry's images take:
    /// <see cref="ChatImage.Tokens"/> tokens each.
    /// </summary>
    internal int ImageTokens => ModelImages.Sum(image => image.Tokens);

    /// <summary>
    /// Gets a value telling whether the entry changes the instructions — the
    /// conversation metadata, and only while it is the last one of those: one
    /// before a later metadata entry no longer matters, as the latest wins.
    /// </summary>
    internal virtual bool ChangesInstructions => false;

    /// <summary>
    /// Writes the entry's fields as properties of the object being written;
    /// the <see cref="Type"/> discriminator is written by the caller.
    /// </summary>
    internal abstract void WriteTo(Utf8JsonWriter writer);

    /// <summary>
    /// Adds a base transcript's entry to the projection's transcript
    /// (MemoryDesign.md §5.2): its text, once it has any, with attachments on
    /// a user message; a usage record and a summary pass by.
    /// </summary>
    internal abstract void AddTo(ProjectionBuilder builder);

    /// <summary>
    /// Gets the entry as a message old enough to reach the conversation search
    /// — a user or assistant message — or <c>null</c> for the rest
    /// (MemoryDesign.md §5.6).
    /// </summary>
    internal virtual PastMessage? ToPastMessage() => null;

    /// <summary>
    /// Writes the entry's mention into the compaction transcript's text — a
    /// user or assistant message is passed, once it has something to say;
    /// the rest writes nothing (MemoryDesign.md §5.8.4).
    /// </summary>
    internal abstract void WriteTranscript(StringBuilder transcript);

    /// <summary>
    /// Passes the entry to the visitor's entry-specific action.
    /// </summary>
    public abstract void Accept(IJournalEntryVisitor visitor);
}
