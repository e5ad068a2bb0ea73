/*
 * Turns a rail or duct placement row into a rectangle on the mounting plate. Catalog dimensions
 * are used when positive, otherwise the subclass defaults. The strip is centred on the row's X
 * when vertical, or on its Y when horizontal, and extends along Length. Land snaps a moved strip
 * against every other rail and duct within the whole plate.
 */
using System.Collections.Immutable;
using System.Linq;
using Prisarix.Common.Guard;
using Prisarix.Data;
using Prisarix.Graphic.Interfaces;
using Prisarix.ObjectLib.ASU.Db.Project;

namespace Prisarix.ASU.Core.ProjectModel.Arrangements;

public abstract class ArrangedStrip : ArrangedPart
{
    private protected ArrangedStrip(
        DbAsuCabinetPlacement placement,
        double defaultThickness,
        double defaultDepth)
        : base(placement)
    {
        ThrowIf.Argument.IsNull(placement);

        Placement = placement;
        IObjectWithDimensions? dimensions = placement.CatalogObject as IObjectWithDimensions;

        // Catalog Width becomes Thickness and Height becomes Depth; a missing catalog object or a
        // non-positive value falls back to the default, so a rail without one is 35 thick.
        Thickness = dimensions is { Width: > 0 } ? dimensions.Width : defaultThickness;
        Depth = dimensions is { Height: > 0 } ? dimensions.Height : defaultDepth;

        IsVertical = placement.Vertical;
        // For a horizontal rail at X=100, Y=500, Length=400 and Thickness 35, this gives left 100,
        // bottom 482.5, width 400, height 35.
        Bounds = IsVertical
            ? new(placement.X - (Thickness / 2.0), placement.Y, Thickness, placement.Length)
            : new(placement.X, placement.Y - (Thickness / 2.0), placement.Length, Thickness);
    }

    /// <summary>
    /// Land compares the row's DbId to leave this strip out of its own obstacles.
    /// </summary>
    public DbAsuCabinetPlacement Placement { get; }

    /// <summary>
    /// Изделие из каталога или <see langword="null"/>, если оно
    /// неизвестно.
    /// </summary>
    public IDbObject? Material => Placement.CatalogObject;

    public double Thickness { get; }

    public double Depth { get; }

    public bool IsVertical { get; }

    public override PlateRect Bounds { get; }

    /// <inheritdoc />
    public override (double Left, double Bottom) AnchorFor(double left, double bottom)
        => IsVertical ? (left + (Thickness / 2.0), bottom) : (left, bottom + (Thickness / 2.0));

    /// <inheritdoc />
    internal override PartLanding Land(
        CabinetArrangement arrangement,
        double left,
        double bottom,
        double reach)
        => PlateSnap.Land(
            new(left, bottom, Bounds.Width, Bounds.Height),
            arrangement.Rails.Concat<ArrangedStrip>(arrangement.Ducts)
                .Where(other => other.Placement.DbId != Placement.DbId)
                .Select(other => other.Bounds)
                .ToImmutableArray(),
            ImmutableArray.Create(arrangement.Whole),
            reach,
            false,
            _ => true);
}
