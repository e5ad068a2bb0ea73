using System;
using System.Collections.Immutable;
using System.Linq;
using System.Text.Json;

namespace Prisarix.AgentChat.Search;

/// <summary>
/// One message of an earlier conversation, for giving <b>back</b> to the assistant — in a search's results
/// and when the conversation is opened: who said it and what, and the files given with it.
/// </summary>
internal sealed record PastMessage
{
    /// <summary>The role of what the person said.</summary>
    private const string UserRole = "user";

    /// <summary>The role of what the assistant answered.</summary>
    private const string AssistantRole = "assistant";

    /// <summary>The role of a conversation's summary.</summary>
    private const string SummaryRole = "summary";

    /// <inheritdoc cref="PastMessage" />
    /// <param name="role">Who said it: the user, the assistant or the summary.</param>
    /// <param name="text">What it said.</param>
    /// <param name="files">The files given with it; empty for the rest.</param>
    public PastMessage(string role, string text, ImmutableArray<string> files)
    {
        Guard.ThrowIf.Argument.IsNull(role);
        Guard.ThrowIf.Argument.IsNull(text);
        // A default array would throw when the files are counted or written, so it is refused up
        // front.
        Guard.ThrowIf.Argument.IsStructNotInitialized(!files.IsDefault, nameof(files));

        Role = role;
        Text = text;
        Files = files;
    }

    /// <summary>Who said it: the user, the assistant or the summary.</summary>
    private string Role { get; }

    /// <summary>What it said.</summary>
    public string Text { get; }

    /// <summary>The files given with it; empty for the rest.</summary>
    public ImmutableArray<string> Files { get; }

    /// <summary>Whether it is a conversation's summary.</summary>
    public bool IsSummary => string.Equals(Role, SummaryRole, StringComparison.Ordinal);

    /// <param name="text">What the person said; not <c>null</c>.</param>
    /// <param name="files">The files given with it; not default.</param>
    /// <returns>The message.</returns>
    public static PastMessage User(string text, ImmutableArray<string> files)
    {
        Guard.ThrowIf.Argument.IsNull(text);
        Guard.ThrowIf.Argument.IsStructNotInitialized(!files.IsDefault, nameof(files));

        return new(UserRole, text, files);
    }

    /// <param name="text">What the assistant answered; not <c>null</c>.</param>
    /// <returns>The message.</returns>
    public static PastMessage Assistant(string text)
    {
        Guard.ThrowIf.Argument.IsNull(text);

        return new(AssistantRole, text, ImmutableArray<string>.Empty);
    }

    /// <param name="text">What the summary said; not <c>null</c>.</param>
    /// <returns>The message.</returns>
    public static PastMessage Summary(string text)
    {
        Guard.ThrowIf.Argument.IsNull(text);

        return new(SummaryRole, text, ImmutableArray<string>.Empty);
    }

    /// <summary>
    /// Writes this message's properties — its role, <paramref name="text"/> (which may be shorter than
    /// <see cref="Text"/> when only part of the message is given back) and its files — as the next ones of
    /// the object <paramref name="writer"/> is writing, so they read the same in a result and when the
    /// conversation is opened.
    /// </summary>
    /// <param name="writer">An object a property can be written into; not <c>null</c>.</param>
    /// <param name="text">What to write as the message: "text" in the schema.</param>
    public void WriteTo(Utf8JsonWriter writer, string text)
    {
        Guard.ThrowIf.Argument.IsNull(writer);
        Guard.ThrowIf.Argument.IsNull(text);

        writer.WriteString("role", Role);
        writer.WriteString("text", text);
        // A message without files has no "files" property at all rather than an empty array.
        if (Files.IsEmpty)
        {
            return;
        }

        writer.WriteStartArray("files");
        foreach (string file in Files)
        {
            writer.WriteStringValue(file);
        }
        writer.WriteEndArray();
    }

    /// <inheritdoc />
    public bool Equals(PastMessage? other)
    {
        return other is not null
            && string.Equals(Role, other.Role, StringComparison.Ordinal)
            && string.Equals(Text, other.Text, StringComparison.Ordinal)
            && Files.SequenceEqual(other.Files, StringComparer.Ordinal);
    }

    /// <inheritdoc />
    public override int GetHashCode()
    {
        // Only the number of files is hashed, which stays consistent with the ordinal comparison
        // in Equals.
        return HashCode.Combine(Role, Text, Files.Length);
    }
}
