using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.IO;
using System.Text.Json;
using Prisarix.AgentChat.Json;

namespace Prisarix.AgentChat.Conversations;

/// <summary>
/// Serializes journal entries as single-line JSON, and parses them back.
/// </summary>
internal static class JournalEntrySerializer
{
    /// <summary>
    /// Writes an <paramref name="entry"/> as one line of JSON, without the
    /// line feed.
    /// </summary>
    /// <exception cref="ArgumentNullException"><paramref name="entry"/> is <see langword="null"/>.</exception>
    public static string Write(JournalEntry entry)
    {
        Guard.ThrowIf.Argument.IsNull(entry, nameof(entry));

        return JsonText.Write(writer =>
        {
            writer.WriteStartObject();
            // The discriminator is written first so Read can send the line to the right parser by
            // its type.
            writer.WriteString("type", entry.Type);
            entry.WriteTo(writer);
            writer.WriteEndObject();
        });
    }

    /// <summary>
    /// Parses a <paramref name="line"/> of a journal back into an entry.
    /// </summary>
    /// <exception cref="ArgumentNullException"><paramref name="line"/> is <see langword="null"/>.</exception>
    /// <exception cref="InvalidDataException">The line is not a valid journal entry.</exception>
    public static JournalEntry Read(string line)
    {
        Guard.ThrowIf.Argument.IsNull(line, nameof(line));

        try
        {
            using JsonDocument document = JsonDocument.Parse(line);
            return Read(document.RootElement);
        }
        catch (Exception exception) when (exception is JsonException or KeyNotFoundException or InvalidOperationException or FormatException or ArgumentException)
        {
            throw new InvalidDataException("Journal entry is not valid.", exception);
        }
    }

    private static JournalEntry Read(JsonElement element)
    {
        string type = element.GetRequiredString("type");
        return type switch
        {
            "conversation" => ConversationStarted.ReadFrom(element),
            "user" => UserMessageEntry.ReadFrom(element),
            "assistant" => AssistantMessageEntry.ReadFrom(element),
            "tool_result" => ToolResultEntry.ReadFrom(element),
            "usage" => UsageEntry.ReadFrom(element),
            "summary" => SummaryEntry.ReadFrom(element),
            "notice" => NoticeEntry.ReadFrom(element),
            ModelSelectedEntry.TypeName => ModelSelectedEntry.ReadFrom(element),
            _ => new UnknownEntry(type),
        };
    }
}
