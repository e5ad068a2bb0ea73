using System;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Text;
using System.Threading.Tasks;

namespace Prisarix.AgentChat.Conversations;

/// <summary>
/// Reads and writes a conversation's journal, a JSON Lines file with one entry per line.
/// </summary>
/// <remarks>
/// A crash can leave a truncated final line. Before the next entry is written, a complete one
/// gets its line break back and an incomplete one is cut off, so the next entry starts on a
/// line of its own.
/// </remarks>
internal sealed class ConversationJournal
{
    private const byte LineBreak = 0x0A;

    private readonly string _filePath;

    /// <summary>Initializes a journal backed by the given file.</summary>
    public ConversationJournal(string filePath)
    {
        Guard.ThrowIf.Argument.IsNull(filePath);
        _filePath = filePath;
    }

    /// <summary>Reads every entry; a truncated final line is discarded.</summary>
    /// <exception cref="InvalidDataException">A line other than an unterminated last one is not a valid entry.</exception>
    public ImmutableArray<JournalEntry> Load()
    {
        if (!File.Exists(_filePath)) return ImmutableArray<JournalEntry>.Empty;

        using var file = File.OpenRead(_filePath);
        // Checked before reading, since ReadLine hides whether the last line was terminated.
        var hasLineBreak = EndsWithLineBreak(file);
        file.Seek(0, SeekOrigin.Begin);

        using var reader = new StreamReader(file, Encoding.UTF8);
        var entries = ImmutableArray.CreateBuilder<JournalEntry>();
        var lineNumber = 1;
        var current = reader.ReadLine();
        while (current is not null)
        {
            var next = reader.ReadLine();
            // A terminated line must parse; a bad one makes the whole load fail instead of being
            // dropped.
            if (next is not null || hasLineBreak)
            {
                entries.Add(ReadLine(current, lineNumber));
            }
            else if (TryRead(current, out var entry))
            {
                // The writer may have been interrupted in the middle of this line; a fragment
                // is discarded, a complete entry is kept.
                entries.Add(entry);
            }

            current = next;
            // Line numbers are 1-based and count every line read, including the discarded one.
            lineNumber++;
        }

        return entries.ToImmutable();
    }

    /// <summary>Appends an entry as a complete JSON Lines record.</summary>
    public Task AppendAsync(JournalEntry entry)
    {
        Guard.ThrowIf.Argument.IsNull(entry);
        return Task.Run(() => Append(entry));
    }

    /// <summary>Moves the journal file to another place.</summary>
    /// <remarks>The destination's folder is created if it doesn't exist.</remarks>
    public void MoveTo(string path)
    {
        Guard.ThrowIf.Argument.IsNull(path);
        // A conversation that never wrote an entry has no file, so there is nothing to move.
        if (!File.Exists(_filePath)) return;

        new FileInfo(path).Directory?.Create();
        File.Move(_filePath, path);
    }

    private static bool EndsWithLineBreak(Stream stream)
    {
        // An empty file counts as terminated, so the first append neither repairs nor cuts
        // anything.
        if (stream.Length == 0) return true;

        stream.Seek(-1, SeekOrigin.End);
        return stream.ReadByte() == LineBreak;
    }

    /// <summary>
    /// Completes a journal file's last line. A valid JSON object missing only its line break
    /// gets that byte; the rest of an incomplete line is cut off.
    /// </summary>
    /// <remarks>
    /// Only that line is affected: a journal ends at most once mid-entry, since every append
    /// restores this invariant before writing.
    /// </remarks>
    private static void CompleteLastLine(Stream stream)
    {
        using var content = new MemoryStream();
        stream.Seek(0, SeekOrigin.Begin);
        stream.CopyTo(content);

        var bytes = content.ToArray();
        // LastIndexOf yields -1 without a line break, so start becomes 0 and the whole file is the
        // last line.
        var start = Array.LastIndexOf(bytes, LineBreak) + 1;

        if (TryRead(Encoding.UTF8.GetString(bytes, start, bytes.Length - start), out _))
        {
            // Copying the file left the position at its end, so the line break is appended there.
            stream.WriteByte(LineBreak);
        }
        else
        {
            // Cuts the fragment back to the end of the last complete line, or empties a file with
            // none.
            stream.SetLength(start);
        }
    }

    /// <summary>Reports whether the line is a valid entry; a malformed value discards that line.</summary>
    private static bool TryRead(string line, [NotNullWhen(true)] out JournalEntry? entry)
    {
        try
        {
            entry = JournalEntrySerializer.Read(line);
            return true;
        }
        catch (InvalidDataException)
        {
            entry = null;
            return false;
        }
    }

    private void Append(JournalEntry entry)
    {
        // The line break is part of the same write, so a finished append always leaves the file
        // terminated.
        var bytes = Encoding.UTF8.GetBytes(JournalEntrySerializer.Write(entry) + '\n');

        new FileInfo(_filePath).Directory?.Create();

        // FileShare.Read lets readers open the file during the append, but no second writer.
        using var file = new FileStream(_filePath, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.Read);
        // Repair happens before the seek and write so the new entry never joins a fragment on one
        // line.
        if (!EndsWithLineBreak(file)) CompleteLastLine(file);

        file.Seek(0, SeekOrigin.End);
        file.Write(bytes);
    }

    private JournalEntry ReadLine(string line, int lineNumber)
    {
        try
        {
            return JournalEntrySerializer.Read(line);
        }
        catch (InvalidDataException ex)
        {
            throw new InvalidDataException(
                $"Line {lineNumber} of conversation journal '{_filePath}' is not valid.", ex);
        }
    }
}
