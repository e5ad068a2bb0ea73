using System;
using System.Globalization;
using Prisarix.AgentChat.Conversations;

namespace Prisarix.AgentChat.Compaction;

/// <summary>
/// Cuts a result that is too long in the middle instead of discarding it.
/// </summary>
internal sealed class ResultTruncator
{
    private readonly int _maxLength;
    private readonly string _marker;

    /// <summary>
    /// Initializes a new truncator.
    /// </summary>
    /// <param name="maxLength">The longest result that is left whole.</param>
    /// <param name="marker">The text that replaces the middle, with an <c>{count}</c> slot.</param>
    public ResultTruncator(int maxLength, string marker)
    {
        Guard.ThrowIf.Argument.NegativeOrZero(maxLength);
        Guard.ThrowIf.Argument.IsNull(marker);

        _maxLength = maxLength;
        _marker = marker;
    }

    /// <summary>
    /// Cuts a result that is too long.
    /// </summary>
    /// <param name="content">The content of the result.</param>
    /// <returns>The content, or a version of it whose middle is replaced by the marker.</returns>
    public string Truncate(string content)
    {
        Guard.ThrowIf.Argument.IsNull(content);

        if (content.Length <= _maxLength)
        {
            return content;
        }

        var head = _maxLength / 2;
        // The cut must not split a surrogate pair, so the head gives back a high surrogate and the
        // tail skips a low one. For example, a maximum of 10 keeps 5 characters at each end, or 4
        // and 4 where pairs straddle the cuts.
        if (head > 0 && char.IsHighSurrogate(content[head - 1]))
        {
            head--;
        }

        var tail = content.Length - _maxLength / 2;
        if (tail < content.Length && char.IsLowSurrogate(content[tail]))
        {
            tail++;
        }

        var marker = TextTemplate.Fill(
            _marker,
            "count",
            (tail - head).ToString(CultureInfo.InvariantCulture));
        // The result is longer than the maximum by the marker and its two line breaks.
        return string.Concat(content.Substring(0, head), $"\n{marker}\n", content.Substring(tail));
    }
}
