using System;
using System.Collections.Immutable;
using System.IO;
using System.Text;
using System.Threading;
using Prisarix.AgentChat.Conversations;
using Prisarix.AgentChat.Hosting;

namespace Prisarix.AgentChat.Search;

/// <summary>
/// Turns a conversation journal's file into a <see cref="PastConversation"/>, keeping only its first entry
/// and the messages it stands for. A line it cannot read is skipped and logged, unless it is the file's
/// last line, which may be incomplete while the assistant answers and is skipped without a word.
/// </summary>
internal sealed class PastJournalReader
{
    /// <inheritdoc cref="PastJournalReader" />
    /// <param name="log">Something a message can be written to; not <c>null</c>.</param>
    public PastJournalReader(IChatLog log)
    {
        Guard.ThrowIf.Argument.IsNull(log);

        _log = log;
    }

    /// <summary>The conversation behind <paramref name="location"/>, or <c>null</c> when its file cannot be read at all.</summary>
    /// <param name="location">Where to look; not <c>null</c>.</param>
    /// <param name="stop">Cancels; checked between lines.</param>
    public PastConversation? Read(JournalLocation location, CancellationToken stop)
    {
        Guard.ThrowIf.Argument.IsNull(location);

        try
        {
            return ReadFile(location, stop);
        }
        catch (Exception ex) when (ex is IOException or UnauthorizedAccessException)
        {
            _log.Write($"Conversation journal '{location.Path}' cannot be read: {ex.Message}");
            return null;
        }
    }

    /// <summary>The conversation behind <paramref name="location"/>'s file; the file is read while it is being written to.</summary>
    /// <param name="location">Where to look; not <c>null</c>.</param>
    /// <param name="stop">Cancels; checked between lines.</param>
    private PastConversation? ReadFile(JournalLocation location, CancellationToken stop)
    {
        // When the journal was last written to.
        DateTimeOffset changed = new(File.GetLastWriteTime(location.Path));

        using FileStream stream = new(location.Path, FileMode.Open, FileAccess.Read, FileShare.Read | FileShare.Write | FileShare.Delete);
        using StreamReader reader = new(stream, Encoding.UTF8);
        ConversationStarted? started = null;
        ImmutableArray<PastMessage>.Builder messages = ImmutableArray.CreateBuilder<PastMessage>();
        int lineNumber = 1;
        string? line = reader.ReadLine();
        while (line is not null)
        {
            stop.ThrowIfCancellationRequested();
            // The next line is read ahead only to know whether the current one is the last.
            string? next = reader.ReadLine();
            JournalEntry? entry = ReadEntry(location.Path, line, lineNumber, next is null);
            if (entry is ConversationStarted start)
            {
                // Only the first start entry counts; later ones are ignored.
                started ??= start;
            }
            else if (entry?.ToPastMessage() is { } message)
            {
                messages.Add(message);
            }
            line = next;
            lineNumber++;
        }

        if (started is null)
        {
            _log.Write($"Conversation journal '{location.Path}' has no conversation entry.");
            return null;
        }
        return PastConversation.From(started, changed, location.IsArchived, messages.ToImmutable());
    }

    /// <summary>
    /// <paramref name="line"/> as an entry; <c>null</c> when it cannot be read, which is logged unless it is
    /// the file's last line, where it may just be unfinished.
    /// </summary>
    /// <param name="path">Where the journal is; for the log message.</param>
    /// <param name="line">The line; not <c>null</c>.</param>
    /// <param name="lineNumber">Which line of the file this is, starting at 1.</param>
    /// <param name="isLast">Whether it is the file's last line.</param>
    private JournalEntry? ReadEntry(string path, string line, int lineNumber, bool isLast)
    {
        try
        {
            return JournalEntrySerializer.Read(line);
        }
        catch (InvalidDataException ex)
        {
            if (!isLast)
            {
                // The inner exception's message is preferred, as it says what the parser rejected.
                _log.Write($"Line {lineNumber} of conversation journal '{path}' is not valid: {ex.InnerException?.Message ?? ex.Message}");
            }
            return null;
        }
    }

    /// <summary>Something a message can be written to.</summary>
    private readonly IChatLog _log;
}
