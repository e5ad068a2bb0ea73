using System;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.ObjectLib.ASU.Db;
using Prisarix.CAE.AiBridge.Catalog;

namespace Prisarix.ASU.Assistant.Catalog;

/// <summary>
/// Приведение текста к виду, по которому ищут: заглавные, латиница вместо похожей буквы и без
/// падежных окончаний.
/// </summary>
public static class CatalogText
{
    /// <summary>
    /// Короче этой основы окончание не отрезают.
    /// </summary>
    private const int ShortestStem = 4;

    /// <summary>
    /// Сверятся по порядку, поэтому длинные идут первыми.
    /// </summary>
    private static readonly ImmutableArray<string> Endings = ImmutableArray.Create(
        "ОГО", "ЕГО", "ОМУ", "ЕМУ", "ЫМИ", "ИМИ", "АМИ", "ЯМИ",
        "ЫЙ", "ИЙ", "ОЙ", "АЯ", "ЯЯ", "ОЕ", "ЕЕ", "ЫЕ", "ИЕ", "ЫМ", "ИМ", "ОМ", "ЕМ",
        "ЫХ", "ИХ", "УЮ", "ЮЮ", "ОЮ", "ЕЮ", "ОВ", "ЕВ", "ЕЙ", "АМ", "ЯМ", "АХ", "ЯХ", "ИЯ", "ИИ", "ИЮ",
        "А", "Я", "Ы", "И", "У", "Ю", "Е", "О");

    /// <summary>
    /// Слова запроса, уже в виде, по которому их ищут.
    /// </summary>
    public static ImmutableArray<string> Words(string? text) =>
        (text ?? string.Empty)
            .Split(' ', StringSplitOptions.RemoveEmptyEntries)
            .Select(word => word.Trim())
            .Where(word => word.Length > 0)
            .Select(word => Fold(Stem(word.ToUpperInvariant())))
            .ToImmutableArray();

    /// <summary>
    /// Вид, по которому ищут.
    /// </summary>
    public static string Fold(string text)
    {
        ArgumentNullException.ThrowIfNull(text);
        var characters = text.ToUpperInvariant().ToCharArray();
        for (var index = 0; index < characters.Length; index++)
        {
            characters[index] = LookAlikeLetters.ToLatin(characters[index]);
        }

        return new string(characters);
    }

    /// <summary>
    /// Всё ли из слов запроса входит в текст.
    /// </summary>
    public static bool HasAll(string foldedText, ImmutableArray<string> foldedWords)
    {
        ArgumentNullException.ThrowIfNull(foldedText);
        return foldedWords.All(word => foldedText.Contains(word, StringComparison.Ordinal));
    }

    /// <summary>
    /// Expects an upper-case word; Words upper-cases before calling, and folding to Latin happens
    /// only after stemming.
    /// </summary>
    private static string Stem(string word)
    {
        // Any digit, Latin letter or hyphen leaves the word whole, so model codes are never cut.
        if (!word.All(IsCyrillic))
        {
            return word;
        }

        // The first listed ending wins, so "ОГО" is tried before "О"; the stem left must keep at
        // least four letters.
        var ending = Endings.FirstOrDefault(candidate =>
            word.EndsWith(candidate, StringComparison.Ordinal) &&
            word.Length - candidate.Length >= ShortestStem);

        // Example: "ДАТЧИКИ" loses "И" to give "ДАТЧИК"; "ЛИНИЯ" stays whole because "ИЯ" or "Я"
        // would leave a stem shorter than four.
        return ending is null ? word : word[..^ending.Length];
    }

    /// <summary>
    /// Только заглавная кириллица: слова с другими знаками не сокращают.
    /// </summary>
    private static bool IsCyrillic(char letter) => letter is >= 'А' and <= 'Я' or 'Ё';
}
