using System.Collections.Immutable;
using Prisarix.Graphic.EntityGraphics;
using Prisarix.Graphic.Interfaces;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.Utils.Geometry3d;
using Prisarix.Utils.Point3d;

namespace Prisarix.ASU.Arrangement;

/// <summary>
/// The plate inside the cabinet: details are laid out on a panel, so it is not a face
/// but a surface of its own.
/// </summary>
internal sealed class PlateKind :
    SurfaceKind
{
    /// <summary>Offset of the plate.</summary>
    private const double Offset = 20;

    /// <summary>Thickness of the plate.</summary>
    private const double Thickness = 2;

    /// <summary>Creates the plate of a cabinet.</summary>
    /// <param name="cabinet">The cabinet the plate belongs to.</param>
    public PlateKind(DbAsuCabinet cabinet)
    {
        Guard.ThrowIf.Argument.IsNull(cabinet);

        // Stored plate sizes are used only when both are lengths; otherwise the inside of the
        // frame, then the default plate.
        Size = ArrangementRules.IsLength(cabinet.PlateWidth) && ArrangementRules.IsLength(cabinet.PlateHeight) ? new(cabinet.PlateWidth, cabinet.PlateHeight) : (InsideOf(cabinet) ?? ArrangementRules.DefaultPlate);
    }

    /// <inheritdoc />
    public override AsuPlacementSurface Side => AsuPlacementSurface.Plate;

    /// <inheritdoc />
    public override PlateSize Size { get; }

    /// <inheritdoc />
    public override StripAccessory Rails => StripAccessory.Rail;

    /// <inheritdoc />
    public override StripAccessory Ducts => StripAccessory.Duct;

    /// <inheritdoc />
    internal override Point3d SceneOrigin(PartSize frame) => new(-Size.Width / 2, -22,
        (frame.Height - Size.Height) / 2);

    /// <inheritdoc />
    internal override ImmutableArray<(SceneBox Box, EntityColor Color)> Backing(Point3d origin, PartSize frame) =>
        ImmutableArray.Create((new SceneBox(
            origin.X, origin.Y, origin.Z,
            Size.Width, Thickness, Size.Height), ArrangementScene.PlateColor));

    /// <summary>
    /// Reads the size inside a cabinet on a plate — the size of its frame without the
    /// walls — or absent, when the cabinet has no frame of such kind.
    /// </summary>
    /// <param name="cabinet">The cabinet.</param>
    internal static PlateSize? InsideOf(DbAsuCabinet cabinet)
    {
        Guard.ThrowIf.Argument.IsNull(cabinet);

        // The frame loses 50 on each axis for its walls, so an enclosure 800 by 2000 gives a plate
        // 750 by 1950; if either result is not a length there is no plate of that kind.
        return cabinet.Enclosure is IDbGraphicProvider frame && ArrangementRules.IsLength(frame.Width - 50) && ArrangementRules.IsLength(frame.Height - 50) ? new(frame.Width - 50, frame.Height - 50) : null;
    }
}
