using System.Globalization;
using System.Text.RegularExpressions;

namespace Prisarix.CAE.AiBridge.Catalog;

/// The address of one row in a catalog the model is reading: the name of the
/// source it was handed the rows through, the table inside that catalog, and the
/// row's id in it. It is printed next to a row's own data and pasted back word
/// for word, so this has to read the same in both directions.
public readonly record struct CatalogRef(string Source, string Table, int Id) {
    /// The source every row that came out of this project carries.
    public const string ProjectSource = "project";

    /// <summary>
    /// The source may hold spaces but no slash; the table holds neither. The id is digits only,
    /// followed by whitespace or the end, so a note after it is allowed but "12abc" is not a match.
    /// </summary>
    static readonly Regex Reference = new(@"^(?<source>[^/]+)/(?<table>[^/\s]+)/(?<id>[0-9]+)(\s|$)");

    /// <summary>
    /// Round-trips with TryParse only while Source has no slash and Table has no slash or space,
    /// and Id is not negative.
    /// </summary>
    public override string ToString() => $"{Source}/{Table}/{Id}";

    /// <summary>
    /// The inverse of <see cref="ToString"/>. Accepts anything that begins with
    /// a reference, so a phrase can be parsed with a note printed after the
    /// reference. Anything that is not of this shape is none at all.
    /// </summary>
    public static CatalogRef? TryParse(string? text) {
        if(text is null) return null;
        var match = Reference.Match(text.Trim());
        // A run of digits too long for an int fails here, so an id beyond int.MaxValue yields no
        // reference rather than an overflow.
        if(!match.Success || !int.TryParse(match.Groups["id"].Value, NumberStyles.None, CultureInfo.InvariantCulture, out var id))
            return null;
        return new(match.Groups["source"].Value, match.Groups["table"].Value, id);
    }
}
