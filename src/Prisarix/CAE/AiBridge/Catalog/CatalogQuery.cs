using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Prisarix.Platform;

namespace Prisarix.CAE.AiBridge.Catalog;

/// Everything a catalog finder names when it looks for a row: the words pulled
/// out of the phrase, folded so that spelling does not matter, and a maker the
/// reader named on top. A row matches only if it holds every word and, when a
/// maker is named, one of its names holds that maker. The words are never thrown
/// away - "popular Siemens drives" is drives from Siemens, not whichever drive
/// Siemens happens to sell most of.
public sealed class CatalogQuery {
    /// What a finder that is not asked about anything passes.
    public static CatalogQuery Any { get; } = new(ImmutableArray<string>.Empty, string.Empty);

    readonly ImmutableArray<string> _words;
    readonly string _manufacturer;

    CatalogQuery(ImmutableArray<string> words, string manufacturer) {
        _words = words;
        _manufacturer = manufacturer;
    }

    /// <summary>
    /// Null text gives no words and a null maker gives an empty one, which puts no limit on the
    /// maker.
    /// </summary>
    public static CatalogQuery Of(string? text, string? manufacturer) =>
        new(CatalogText.Words(text ?? string.Empty), CatalogText.Fold(manufacturer?.Trim() ?? string.Empty));

    /// <param name="texts">
    /// Everything a row is spelled with, and a row must be found by the words it
    /// was quoted with.
    /// </param>
    /// <param name="manufacturer">
    /// The row's maker. Together with the two names below this is where the
    /// named maker is looked for.
    /// </param>
    public bool Matches(IEnumerable<string> texts, string? manufacturer, string baseName, string baseTitle) {
        Guard.ThrowIf.Argument.IsNull(texts, nameof(texts));
        Guard.ThrowIf.Argument.IsNull(baseName, nameof(baseName));
        Guard.ThrowIf.Argument.IsNull(baseTitle, nameof(baseTitle));
        // The words were folded when the query was built, so the row text is folded the same way
        // before the search; every word must occur somewhere in the joined texts, and an empty
        // word list lets every row through.
        if(!_words.IsEmpty && !CatalogText.HasAll(CatalogText.Fold(string.Join(' ', texts)), _words))
            return false;
        // Checked on the row's names, not on the words above.
        if(_manufacturer.Length > 0 && !Names(manufacturer) && !Names(baseTitle) && !Names(baseName))
            return false;
        // Reached when every word is present and either no maker was named or one of the three
        // names holds it.
        return true;

        // Containment, not equality: a folded maker "SIEMENS" is found inside a row maker folded
        // to "SIEMENS AG".
        bool Names(string? maker) => maker is not null && CatalogText.Fold(maker).Contains(_manufacturer, StringComparison.Ordinal);
    }

}
