using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;

namespace Prisarix.ASU.Assistant.Catalog;

/// <summary>
/// Фильтр запросов к моделям, секциям и датчикам.
/// </summary>
public sealed class CatalogQuery
{
    /// <summary>
    /// Empty words and empty manufacturer, so Matches accepts every record that passes the argument
    /// checks.
    /// </summary>
    public static CatalogQuery Any { get; } =
        new(ImmutableArray<string>.Empty, string.Empty);

    private readonly ImmutableArray<string> _words;
    private readonly string _manufacturer;

    private CatalogQuery(ImmutableArray<string> words, string manufacturer)
    {
        _words = words;
        _manufacturer = manufacturer;
    }

    /// <summary>
    /// Разбирает запрос и производителя.
    /// </summary>
    public static CatalogQuery Of(string text, string manufacturer) =>
        new(CatalogText.Words(text), CatalogText.Fold(manufacturer?.Trim() ?? string.Empty));

    /// <summary>
    /// Узнаёт, соответствует ли запись фильтру: производителя ищут в <paramref name="manufacturer"/>,
    /// <paramref name="baseTitle"/> или <paramref name="baseName"/>, а каждое слово запроса
    /// должно найтись в одной из строк <paramref name="texts"/>.
    /// </summary>
    public bool Matches(
        IEnumerable<string> texts,
        string manufacturer,
        string baseName,
        string baseTitle)
    {
        ArgumentNullException.ThrowIfNull(texts);
        ArgumentNullException.ThrowIfNull(baseName);
        ArgumentNullException.ThrowIfNull(baseTitle);

        // Manufacturer may be null; OfType below drops it, while the base name and title are
        // checked non-null above.
        var makers = ImmutableArray.Create(manufacturer, baseTitle, baseName);
        // An empty manufacturer filter skips this check entirely; otherwise one of the three
        // strings must contain it after folding.
        if (_manufacturer.Length > 0 &&
            !makers.OfType<string>().Any(maker => CatalogText.Fold(maker)
                .Contains(_manufacturer, StringComparison.Ordinal)))
        {
            return false;
        }

        if (_words.IsEmpty)
        {
            return true;
        }

        // Null texts are dropped; each query word may match a different text, but every word must
        // match at least one.
        var folded = texts.OfType<string>().Select(CatalogText.Fold).ToImmutableArray();
        return _words.All(word => folded.Any(text => text.Contains(word, StringComparison.Ordinal)));
    }
}
