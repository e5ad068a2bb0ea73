/*
 * Bundles the lines, circles and labels of one sheet.
 */
using System.Collections.Immutable;
using Prisarix.Utils;

namespace Prisarix.ASU.AddIn.Reports.Sheets;

/// <summary>
///     Что рисуется на одном листе.
/// </summary>
public sealed record SheetPicture(
    ImmutableArray<SchemeSegment> Lines,
    ImmutableArray<SchemeCircle> Circles,
    ImmutableArray<SchemeLabel> Labels)
{
    /// <summary>
    /// Returns a new picture with other's items placed after this one's; both inputs stay
    /// unchanged.
    /// </summary>
    public SheetPicture With(SheetPicture other)
    {
        Guard.ThrowIf.Argument.IsNull(other);
        return new SheetPicture(Lines.AddRange(other.Lines), Circles.AddRange(other.Circles),
            Labels.AddRange(other.Labels));
    }
}
