using System;
using System.Buffers;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.Platform;

namespace Prisarix.CAE.AiBridge.Catalog;

/// How a phrase read off a question is matched against catalog text: the words
/// in it, and those words folded - case off, the letters that look alike across
/// the two alphabets merged - so that spelling does not matter. Used on both
/// sides: when a question is read and when a row is read, so a row answers
/// whether the reader spells its name with Latin letters, Cyrillic ones, or one
/// of each.
public static class CatalogText {
    /// The fewest letters a word must keep once its ending is cut off.
    const int ShortestStem = 4;

    /// Every ending cut off a Cyrillic word, uppercase, longest first.
    static readonly ImmutableArray<string> Endings = ImmutableArray.Create(
        // three-letter endings before the two- and one-letter ones
        "ОГО", "ЕГО", "ОМУ", "ЕМУ", "ЫМИ", "ИМИ", "АМИ", "ЯМИ",
        "ЫЙ", "ИЙ", "ОЙ", "АЯ", "ЯЯ", "ОЕ", "ЕЕ", "ЫЕ", "ИЕ", "ЫМ", "ИМ",
        "ОМ", "ЕМ", "ЫХ", "ИХ", "УЮ", "ЮЮ", "ОЮ", "ЕЮ", "ОВ", "ЕВ", "ЕЙ",
        "АМ", "ЯМ", "АХ", "ЯХ", "ИЯ", "ИИ", "ИЮ",
        "А", "Я", "Ы", "И", "У", "Ю", "Е", "О");

    /// The words a phrase breaks into, each stemmed and folded.
    public static ImmutableArray<string> Words(string text) =>
        (text ?? string.Empty)
        .Split(' ')
        .Select(word => word.Trim())
        .Where(word => word.Length > 0)
        .Select(word => Fold(Stem(word.ToUpperInvariant())))
        .ToImmutableArray();

    public static string Fold(string text) {
        Guard.ThrowIf.Argument.IsNull(text, nameof(text));
        // Upper-casing invariantly keeps one char per char, so the output has the same length as
        // the input and can be written in place.
        return string.Create(text.Length, text, static (letters, source) => {
            source.AsSpan().ToUpperInvariant(letters);
            for(var i = 0; i < letters.Length; ++i)
                letters[i] = LookAlikeLetters.ToLatin(letters[i]);
        });
    }

    /// Whether the text holds every word - both already <see cref="Fold"/>ed.
    public static bool HasAll(string foldedText, ImmutableArray<string> foldedWords) {
        Guard.ThrowIf.Argument.IsNull(foldedText, nameof(foldedText));
        // Plain substring search: a stem "МОТОР" also matches inside "МОТОРЕДУКТОР". An empty word
        // list is held by every text.
        return foldedWords.All(word => foldedText.Contains(word, StringComparison.Ordinal));
    }

    /// The stem of a word: the longest Cyrillic ending it carries cut off.
    /// A word is cut at most once, and only where what is left is still at
    /// least <see cref="ShortestStem"/> letters of it. A word that is not all
    /// Cyrillic letters - a model number, an article number, a serial - is
    /// left as it is.
    static string Stem(string word) {
        // Only capital Cyrillic letters, Ё included, count; the word was upper-cased before this,
        // so any digit, Latin letter or hyphen leaves it unstemmed.
        if(!word.All(static letter => letter is (>= '\u0410' and <= '\u042F') or '\u0401'))
            return word;
        // The first match wins, so the list order makes the longest ending win: "МОТОРАМИ" loses
        // "АМИ" and becomes "МОТОР" before "И" or "А" is tried.
        var ending = Endings.FirstOrDefault(candidate =>
            word.EndsWith(candidate, StringComparison.Ordinal) && word.Length - candidate.Length >= ShortestStem);
        return ending is null ? word : word[..^ending.Length];
    }
}
