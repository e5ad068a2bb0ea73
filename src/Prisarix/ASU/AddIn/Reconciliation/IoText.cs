using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Prisarix.CAE.AiBridge.Catalog;

namespace Prisarix.ASU.AddIn.Reconciliation;

/// <summary>
/// The way the table's cells and the project's values are compared.
/// </summary>
public static class IoText
{
    /// <summary>
    /// Two numbers are equal when they differ by less than one billionth, so 0.1+0.2 and 0.3 match.
    /// </summary>
    private const double Tolerance = 0.000000001;

    private const char Ellipsis = '\u2026';
    private const char CyrillicVe = 'В';

    private const char CyrillicSmallVe = 'в';

    /// <summary>
    /// Separates the items of a list cell.
    /// </summary>
    private static readonly char[] ListSeparators = [',', ';'];

    /// <summary>
    /// The folded form of a text: its letters raised to one case and look-alike letters turned to Latin ones, its dash-like punctuation turned to one
    /// hyphen, its runs of blanks collapsed and its edges trimmed – and an ellipsis turned to three points.
    /// </summary>
    /// <param name="text">
    /// The text to fold.
    /// </param>
    /// <returns>
    /// The text as the comparison meets it.
    /// </returns>
    public static string Fold(string text)
    {
        Guard.ThrowIf.Argument.IsNull(text, nameof(text));

        var result = new StringBuilder(text.Length);
        var gap = false;

        foreach (var letter in text)
        {
            if (char.IsWhiteSpace(letter))
            {
                // A blank is only noted after some text, so leading blanks vanish; trailing ones
                // are never written since nothing follows them.
                gap = result.Length > 0;
                continue;
            }

            if (gap)
            {
                // Any run of blanks becomes one space: "A  \t B" folds to "A B".
                result.Append(' ');
                gap = false;
            }

            if (letter == Ellipsis)
            {
                // The ellipsis becomes three points before the letter mapping, so it never reaches
                // Latin.
                result.Append("...");
            }
            else
            {
                result.Append(Latin(char.ToUpperInvariant(letter)));
            }
        }

        return result.ToString();
    }

    /// <summary>
    /// The cell is empty or holds only hyphens: such a cell has nothing to say.
    /// </summary>
    /// <param name="text">
    /// The cell.
    /// </param>
    public static bool IsNone(string text)
    {
        Guard.ThrowIf.Argument.IsNull(text, nameof(text));

        // Only hyphens count: "--" and "—" both fold to nothing here, "-1" does not.
        return Fold(text).Trim('-').Length == 0;
    }

    /// <summary>
    /// Compares a cell with the project's text in their folded forms.
    /// </summary>
    /// <param name="table">
    /// The cell's text.
    /// </param>
    /// <param name="project">
    /// The project's text.
    /// </param>
    public static bool SameText(string table, string project)
    {
        Guard.ThrowIf.Argument.IsNull(table, nameof(table));
        Guard.ThrowIf.Argument.IsNull(project, nameof(project));

        return Fold(table) == Fold(project);
    }

    /// <summary>
    /// Numbers are compared by their values, not by how they are spelled; texts that are not numbers are compared folded.
    /// </summary>
    /// <param name="table">
    /// The cell's text.
    /// </param>
    /// <param name="project">
    /// The project's text.
    /// </param>
    public static bool SameNumber(string table, string project)
    {
        Guard.ThrowIf.Argument.IsNull(table, nameof(table));
        Guard.ThrowIf.Argument.IsNull(project, nameof(project));

        // A comma is read as the decimal point, so "1,5" and "1.5" are equal. A value with
        // thousands separators then fails to parse and is compared as text.
        var foldedTable = Fold(table).Replace(',', '.');
        var foldedProject = Fold(project).Replace(',', '.');

        return double.TryParse(foldedTable, NumberStyles.Float, CultureInfo.InvariantCulture, out var tableValue) &&
               double.TryParse(foldedProject, NumberStyles.Float, CultureInfo.InvariantCulture, out var projectValue)
            ? System.Math.Abs(tableValue - projectValue) < Tolerance
            : foldedTable == foldedProject;
    }

    /// <summary>
    /// Compares two lists as sets of their folded items, the order aside.
    /// </summary>
    /// <param name="table">
    /// The cell's text.
    /// </param>
    /// <param name="project">
    /// The project's text.
    /// </param>
    public static bool SameList(string table, string project)
    {
        Guard.ThrowIf.Argument.IsNull(table, nameof(table));
        Guard.ThrowIf.Argument.IsNull(project, nameof(project));

        // Duplicates collapse in the sets: "A,A,B" equals "B;A".
        return ItemsOf(table).SetEquals(ItemsOf(project));
    }

    /// <summary>
    /// Compares two units, the Cyrillic «В» read as the Latin «V».
    /// </summary>
    /// <param name="table">
    /// The cell's text.
    /// </param>
    /// <param name="project">
    /// The project's text.
    /// </param>
    public static bool SameUnit(string table, string project)
    {
        Guard.ThrowIf.Argument.IsNull(table, nameof(table));
        Guard.ThrowIf.Argument.IsNull(project, nameof(project));

        // The «В» mapping runs before folding, so the look-alike mapping never decides it.
        return Fold(Units(table)) == Fold(Units(project));
    }

    /// <summary>
    /// The folded items of a list, an ellipsis written as a hyphen and the blanks removed.
    /// </summary>
    private static HashSet<string> ItemsOf(string list) => [
		.. Fold(Units(list)).Replace("...", "-").Replace(" ", string.Empty).Split(ListSeparators, System.StringSplitOptions.RemoveEmptyEntries),
	];

    /// <summary>
    /// The Cyrillic «В», in either case, turned to the Latin «V».
    /// </summary>
    private static string Units(string text) => text.Replace(CyrillicVe, 'V').Replace(CyrillicSmallVe, 'V');

    /// <summary>
    /// A letter or a dash turned to the Latin letter or the hyphen that it looks like.
    /// </summary>
    private static char Latin(char letter) => letter switch
    {
        'Ё' => 'E',
        '‐' or '–' or '—' or '−' => '-',
        _ => LookAlikeLetters.ToLatin(letter),
    };
}
