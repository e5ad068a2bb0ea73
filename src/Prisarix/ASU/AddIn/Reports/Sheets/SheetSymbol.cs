/*
 * Holds one symbol taken from a scheme: its tag, centre point, picture and optional sign type.
 */
using Prisarix.Utils;
using Prisarix.Utils.Point3d;

namespace Prisarix.ASU.AddIn.Reports.Sheets;

/// <summary>
///     Клемма или перемычка, снятая со схемы.
/// </summary>
public sealed class SheetSymbol
{
    public SheetSymbol(SymbolTag tag, Point3d center, SheetPicture picture, int? signType)
    {
        Guard.ThrowIf.Argument.IsNull(tag);
        Guard.ThrowIf.Argument.IsNull(picture);
        Tag = tag;
        Center = center;
        Picture = picture;
        SignType = signType;
    }

    public SymbolTag Tag { get; }

    public Point3d Center { get; }

    public SheetPicture Picture { get; }

    public int? SignType { get; }

    /// <summary>
    /// Channel can be set only through an object initializer and stays null when none is given.
    /// </summary>
    public string? Channel { get; init; }
}
