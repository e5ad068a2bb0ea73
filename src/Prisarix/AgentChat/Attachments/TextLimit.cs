using System;
using System.Text;

using Prisarix.Common.Guard;

namespace Prisarix.AgentChat.Attachments;

/// <summary>A bounded document text builder.</summary>
internal sealed class TextLimit
{
    private readonly int _maxCharacters;
    private readonly StringBuilder _text = new StringBuilder();

    /// <summary>Creates the text builder.</summary>
    /// <param name="maxCharacters">The maximum number of retained characters.</param>
    public TextLimit(int maxCharacters)
    {
        ThrowIf.Argument.NegativeOrZero(maxCharacters);

        _maxCharacters = maxCharacters;
    }

    /// <summary>Gets the retained text.</summary>
    public string Text => _text.ToString();

    /// <summary>Gets the number of omitted characters.</summary>
    public int OmittedLength { get; private set; }

    /// <summary>Appends text and keeps the rest of the limit count when the capacity is reached.</summary>
    public void Append(string text)
    {
        ThrowIf.Argument.IsNull(text);

        // Once truncated, nothing more is kept, so later short pieces can't appear after a gap.
        if (OmittedLength > 0)
        {
            // The count saturates at int.MaxValue instead of overflowing.
            OmittedLength = (int)Math.Min(int.MaxValue, (long)OmittedLength + text.Length);

            return;
        }

        int room = _maxCharacters - _text.Length;

        if (text.Length <= room)
        {
            _text.Append(text);

            return;
        }

        // A high surrogate at the retained boundary would lose its low surrogate and produce malformed UTF-16.
        int kept = room > 0 && char.IsHighSurrogate(text[room - 1]) ? room - 1 : room;

        _text.Append(text, 0, kept);
        OmittedLength = text.Length - kept;
    }
}
