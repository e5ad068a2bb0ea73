using System;
using System.Collections.Immutable;
using System.Linq;
using System.Text.RegularExpressions;

namespace Prisarix.AgentChat.Memory;

/// <summary>The lines a model has remembered (or the whole of a memory instead, when the file was edited by hand).</summary>
/// <remarks>
/// Every transition that touches these lines - <see cref="Remember"/>, <see cref="Without"/> and
/// <see cref="Rebase"/> - takes the current text as a VALUE and answers with a new one; none of them touches the
/// filesystem. An edit by hand is detected by comparing two such values (<see cref="MemoryPart"/>).
/// </remarks>
internal sealed record MemoryText
{
    /// <summary>
    /// Swallows the whitespace around each break, so "a \r\n b" becomes "a b" with one space.
    /// </summary>
    private static readonly Regex LineBreak = new(@"\s*[\r\n]\s*", RegexOptions.CultureInvariant);
    private readonly string _text;

    /// <summary>A memory without text.</summary>
    public static MemoryText Empty { get; } = new(string.Empty);

    /// <summary>Creates lines of text.</summary>
    public MemoryText(string text)
    {
        Guard.ThrowIf.Argument.IsNull(text);
        // Converts CRLF first and then lone CR, so "a\r\nb\rc" becomes "a\nb\nc" and never yields
        // a doubled break.
        _text = text.Replace("\r\n", "\n").Replace('\r', '\n');
    }

    /// <summary>The text of the memory file, with every line break changed into a line feed alone.</summary>
    public string Text { get { return _text; } }

    /// <summary>The number of characters.</summary>
    public int Length { get { return Text.Length; } }

    /// <summary>Whether there is no text.</summary>
    public bool IsBlank { get { return string.IsNullOrWhiteSpace(Text); } }

    /// <summary>The lines that hold facts.</summary>
    /// <remarks>Blank lines are not facts - a line of whitespace added by hand stays in the file but is neither sent nor counted.</remarks>
    public ImmutableArray<string> Lines
    { get { return Text.Split('\n').Where(line => !string.IsNullOrWhiteSpace(line)).ToImmutableArray(); } }

    /// <summary>The file with a new line for <paramref name="text"/> - the only thing the model ever writes into it.</summary>
    /// <remarks>
    /// Line breaks the model puts inside <paramref name="text"/> are turned into spaces: one call must always mean one
    /// line.
    /// </remarks>
    public MemoryText Remember(string text)
    {
        Guard.ThrowIf.Argument.IsNull(text);
        return AppendLine("- " + LineBreak.Replace(text, " ").Trim());
    }

    /// <summary>Every line of the file that carries ALL of these words, each once.</summary>
    public ImmutableArray<string> FindLines(string words)
    {
        Guard.ThrowIf.Argument.IsNull(words);
        // A null separator splits on any whitespace; words that are empty or only whitespace give
        // no words, and every line then matches.
        var wanted = words.Split((char[])null!, StringSplitOptions.RemoveEmptyEntries);
        return Lines
            .Where(line => wanted.All(word => line.Contains(word, StringComparison.OrdinalIgnoreCase)))
            .Distinct(StringComparer.Ordinal).ToImmutableArray();
    }

    /// <summary>
    /// The edits made since <paramref name="from"/> became <paramref name="to"/>, applied to this text: the lines
    /// taken out are removed, and the lines added are appended unless they are already here.
    /// </summary>
    public MemoryText Rebase(MemoryText from, MemoryText to)
    {
        Guard.ThrowIf.Argument.IsNull(from);
        Guard.ThrowIf.Argument.IsNull(to);
        // Lines taken out between from and to; a line still present elsewhere in to is not counted
        // as removed.
        var removed = from.Lines.Except(to.Lines, StringComparer.Ordinal).ToHashSet(StringComparer.Ordinal);
        var rebased = new MemoryText(string.Join('\n', Text.Split('\n').Where(line => !removed.Contains(line))));
        // An added line already in the rebased text is not appended twice.
        return to.Lines.Except(from.Lines, StringComparer.Ordinal).Except(rebased.Lines, StringComparer.Ordinal)
            .Aggregate(rebased, (text, line) => text.AppendLine(line));
    }

    /// <summary>The file without the line (a single entry of <see cref="Lines"/>).</summary>
    public MemoryText Without(string line)
    {
        Guard.ThrowIf.Argument.IsNull(line);
        // Removes every line equal to line, including duplicates and its exact whitespace.
        return new MemoryText(string.Join('\n', Text.Split('\n').Where(candidate => !string.Equals(candidate, line, StringComparison.Ordinal))));
    }

    /// <summary>The file with one line appended - beginning a new one when the file does not end with the line break.</summary>
    private MemoryText AppendLine(string line)
    {
        // An empty file gets no leading break; a file that ends without a break gets one before
        // the new line.
        var separator = Text.Length == 0 || Text.EndsWith('\n') ? "" : "\n";
        return new MemoryText(Text + separator + line + "\n");
    }
}
