using System;
using System.IO;

namespace Prisarix.AgentChat.Memory;

/// <summary>One part of the remembered instructions - the product's memory or one project's memory.</summary>
/// <remarks>
/// It owns its file and everything about that file - reading it, remembering and forgetting lines in it, telling
/// what changed since the model learned it, and treating an unreadable file as a per-turn failure.
/// </remarks>
internal sealed class MemoryPart
{
    /// <summary>
    /// What the model is known to hold for this turn; null when the model was not given this part,
    /// so any file content counts as a change.
    /// </summary>
    private MemoryText? _known;

    public MemoryPart(MemoryFile file)
    {
        Guard.ThrowIf.Argument.IsNull(file);
        File = file;
    }

    /// <summary>The file this part reads and edits.</summary>
    public MemoryFile File { get; }

    /// <summary>What the current turn read for this part - a copy of the file, or null before it is read.</summary>
    public MemoryText? Snapshot { get; private set; }

    /// <summary>Reads the file and makes the current turn's snapshot.</summary>
    /// <param name="modelKnowsIt">Whether the conversation's model is given the text read.</param>
    public void TakeSnapshot(bool modelKnowsIt)
    {
        Snapshot = ReadFile();
        // Without the model knowing it, FindChange reports the current file whenever it holds
        // anything, because no text equals null.
        _known = modelKnowsIt ? Snapshot : null;
    }

    /// <summary>Whether the file is not what the current turn's model knows - and the file then.</summary>
    public MemoryText? FindChange()
    {
        if (Snapshot == null) return null; // The part did not join the request.
        var current = ReadFile();
        // Record equality compares the normalized text, so a file rewritten with CRLF line breaks
        // alone is not a change.
        return current == _known ? null : current;
    }

    /// <summary>Records that the current turn's model already has <paramref name="text"/>.</summary>
    public void Learn(MemoryText text)
    {
        Guard.ThrowIf.Argument.IsNull(text);
        _known = text;
    }

    /// <summary>Saves a new line of facts into the file and answers the model.</summary>
    public RememberOutcome Remember(string text, int maxCharacters)
    {
        Guard.ThrowIf.Argument.IsNull(text);
        Guard.ThrowIf.Argument.NegativeOrZero(maxCharacters);
        // Reads the file again instead of using Snapshot, so lines added by hand since the
        // snapshot are kept.
        var current = File.Read().Remember(text);
        // The limit applies to the whole file after the append, including blank lines and the "- "
        // prefix.
        if (current.Length > maxCharacters) return new RememberOutcome(false, current.Length); // Nothing was changed.
        File.Write(current);
        // Applying the same edit to _known keeps the model's own edit from being reported back as
        // a hand change.
        _known = _known?.Remember(text);
        return new RememberOutcome(true, current.Length);
    }

    /// <summary>Removes the one line that carries these words and answers the model.</summary>
    public ForgetOutcome Forget(string words)
    {
        Guard.ThrowIf.Argument.IsNull(words);
        var current = File.Read();
        var matches = current.FindLines(words);
        // Zero or several matches change nothing; the caller then shows the model the candidates.
        if (matches.Length == 1)
        {
            File.Write(current.Without(matches[0]));
            _known = _known?.Without(matches[0]);
        }
        // current.Lines are the lines before any removal.
        return new ForgetOutcome(matches, current.Lines);
    }

    /// <summary>Reads the file, turning "no access" into a failure of the current turn alone.</summary>
    private MemoryText ReadFile()
    {
        try { return File.Read(); }
        catch (Exception exception) when (exception is IOException or UnauthorizedAccessException)
        { throw new InstructionsUnreadableException(exception.Message, exception); }
    }

}
