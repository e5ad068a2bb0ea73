/*
 * Describes the door side: its plate falls back to the given plate when the cabinet has no inside
 * plate, it carries rails and ducts, and its scene placement sits beside the frame.
 */
using System.Collections.Immutable;
using Prisarix.Graphic.EntityGraphics;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.Utils.Point3d;

namespace Prisarix.ASU.Arrangement;

/// <summary>
/// The cabinet's door side.
/// </summary>
internal sealed class DoorKind : SurfaceKind
{
    /// <summary> The backing's thickness. </summary>
    const double Thickness = 2.0;

    public DoorKind(DbAsuCabinet cabinet, PlateSize plate)
    {
        Guard.ThrowIf.Argument.IsNull(cabinet);
        Size = PlateKind.InsideOf(cabinet) ?? plate;
    }

    public override AsuPlacementSurface Side => AsuPlacementSurface.Door;

    public override PlateSize Size { get; }

    public override StripAccessory Rails => StripAccessory.Rail;

    public override StripAccessory Ducts => StripAccessory.Duct;

    internal override bool DrawnShut => false;

    /// <summary>
    /// Centres the plate vertically on the frame: a frame height of 2000 and a plate height of 1800
    /// give Z = 100.
    /// </summary>
    internal override Point3d SceneOrigin(PartSize frame) =>
        new(-frame.Width - Size.Width / 2, -frame.Depth, (frame.Height - Size.Height) / 2);

    /// <summary>
    /// A single frame-sized box, Thickness deep, starting one and a half frame widths left.
    /// </summary>
    internal override ImmutableArray<(SceneBox Box, EntityColor Color)> Backing(Point3d x, PartSize frame) =>
        ImmutableArray.Create<(SceneBox Box, EntityColor Color)>(
            (new SceneBox(-1.5 * frame.Width, -frame.Depth, 0, frame.Width, Thickness, frame.Height),
                ArrangementScene.EnclosureColor));
}
