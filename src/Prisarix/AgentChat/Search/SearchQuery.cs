using System;
using System.Collections.Immutable;
using System.Linq;
using System.Text.RegularExpressions;

namespace Prisarix.AgentChat.Search;

/// <summary>
/// What a conversation search looks for: the words of the user's question — case-insensitively,
/// punctuation aside — so that a message is found for containing any of them, and the strongest message is
/// found for containing most. How much a message matches, and where it would be cut when only part of it
/// is given back, are decided here alone.
/// </summary>
internal sealed class SearchQuery
{
    /// <summary>The runs of white space to collapse in a message's text.</summary>
    private static readonly Regex Whitespace = new(@"\s+", RegexOptions.CultureInvariant);

    private SearchQuery(ImmutableArray<string> words)
    {
        Words = words;
    }

    /// <summary>The words searched for, each once regardless of case, in the order of the question; possibly none.</summary>
    public ImmutableArray<string> Words { get; }

    /// <summary>The query for a question the user asked.</summary>
    /// <param name="query">The question; not <c>null</c>.</param>
    /// <returns>The query; <i>Words</i> is empty when the question is only white space and punctuation.</returns>
    public static SearchQuery Parse(string query)
    {
        Guard.ThrowIf.Argument.IsNull(query);

        // Splitting on null separators splits on any white space; punctuation is trimmed only at
        // word ends, so "don't" stays whole.
        return new(query.Split((char[]?)null, StringSplitOptions.RemoveEmptyEntries)
            .Select(TrimPunctuation)
            .Where(word => word.Length > 0)
            .Distinct(StringComparer.OrdinalIgnoreCase)
            .ToImmutableArray());
    }

    /// <summary>How many of the question's words <paramref name="message"/> contains, in its text or its files' names.</summary>
    /// <param name="message">The message; not <c>null</c>.</param>
    /// <returns>The number of words.</returns>
    public int CountWords(PastMessage message)
    {
        Guard.ThrowIf.Argument.IsNull(message);

        // Each word counts at most once per message, however often it occurs.
        return Words.Count(word => Contains(message.Text, word) || message.Files.Any(file => Contains(file, word)));
    }

    /// <summary>
    /// The part of <paramref name="text"/> to give back instead of all of it: white space collapsed into single
    /// spaces, cut around the first place a word of the question occurs in it — with a third of
    /// <paramref name="maxCharacters"/> before it, when there is one — and marked with an ellipsis where it
    /// was cut, on either side.
    /// </summary>
    /// <param name="text">The text to give part of; not <c>null</c>.</param>
    /// <param name="maxCharacters">How long the part may be at the most; at least one.</param>
    /// <returns>The part; never longer than <paramref name="maxCharacters"/> before its ellipses are added.</returns>
    public string Snippet(string text, int maxCharacters)
    {
        Guard.ThrowIf.Argument.IsNull(text);
        Guard.ThrowIf.Argument.NegativeOrZero(maxCharacters);

        string flat = Whitespace.Replace(text, " ").Trim();
        // With no word found, or no words at all, the snippet starts from the beginning of the
        // text.
        int first = Words.Select(word => flat.IndexOf(word, StringComparison.OrdinalIgnoreCase))
            .Where(index => index >= 0)
            .DefaultIfEmpty(0)
            .Min();
        // A third of the room goes before the match, e.g. a match at 500 with 90 characters gives
        // start 470 and end 560.
        int start = Math.Max(0, first - maxCharacters / 3);
        int end = Math.Min(flat.Length, start + maxCharacters);

        // Never inside a surrogate pair.
        if (start > 0 && char.IsLowSurrogate(flat[start]))
        {
            // Moving start forward can leave the part one character shorter than the room allows.
            start++;
        }
        if (end < flat.Length && char.IsLowSurrogate(flat[end]))
        {
            end--;
        }
        return (start > 0 ? "…" : "") + flat[start..end] + (end < flat.Length ? "…" : "");
    }

    /// <summary>Whether <paramref name="text"/> contains <paramref name="word"/>, ignoring case.</summary>
    private static bool Contains(string text, string word)
    {
        return text.Contains(word, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>The part of <paramref name="word"/> between its punctuation characters at either end, punctuation being whatever Unicode classes as some, not just the ASCII punctuation symbols.</summary>
    /// <param name="word">The word; not <c>null</c>.</param>
    /// <returns>The part; empty when <paramref name="word"/> was punctuation.</returns>
    private static string TrimPunctuation(string word)
    {
        int start = 0;
        int end = word.Length;
        while (start < end && char.IsPunctuation(word[start]))
        {
            start++;
        }
        while (end > start && char.IsPunctuation(word[end - 1]))
        {
            end--;
        }
        return word[start..end];
    }
}
