using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;

using Prisarix.ASU.Core.ProjectModel.Arrangements;
using Prisarix.CAE.Db.Space;
using Prisarix.Graphic.EntityGraphics;
using Prisarix.Graphic.Interfaces;
using Prisarix.Graphic.Services;
using Prisarix.OPS.Db.DbTables.DbDevices;
using Prisarix.Utils.Point3d;

namespace Prisarix.ASU.ProjectEditor.Arrangement;

/// <summary>
///     The boxes of a planned cabinet arrangement, in the picture colors.
/// </summary>
public static class ArrangementScene
{
    /// <summary>
    ///     The offset of the mounting plate, in millimeters.
    /// </summary>
    public const double PlateOffset = 20;

    /// <summary>
    ///     The thickness of the mounting plate, in millimeters.
    /// </summary>
    public const double PlateThickness = 2;

    /// <summary>
    ///     The thickness of the enclosure walls, in millimeters.
    /// </summary>
    public const double WallThickness = 1.5;

    /// <summary>
    ///     How deep the cabinet is drawn when the enclosure is unknown, in millimeters.
    /// </summary>
    public const double DepthWithoutEnclosure = 250;

    /// <summary>
    ///     The color of the enclosure walls.
    /// </summary>
    public static EntityColor EnclosureColor => new(225, 228, 232);

    /// <summary>
    ///     The color of the mounting plate.
    /// </summary>
    public static EntityColor PlateColor => new(196, 200, 204);

    /// <summary>
    ///     The color of a rail.
    /// </summary>
    public static EntityColor RailColor => new(150, 158, 166);

    /// <summary>
    ///     The color of a cable duct.
    /// </summary>
    public static EntityColor DuctColor => new(128, 132, 136);

    /// <summary>
    ///     The color of the placed devices.
    /// </summary>
    public static EntityColor DeviceColor => new(12, 175, 168);

    /// <summary>
    ///     The boxes of the arrangement: the enclosure, the mounting plate, the rails, the ducts and the placed devices.
    /// </summary>
    public static ImmutableArray<IShellEntity> Of(CabinetArrangement arrangement)
    {
        Guard.ThrowIf.Argument.IsNull(arrangement);

        PlateSize plate = arrangement.Plate;
        DbOpsShell? enclosure = arrangement.Cabinet.Enclosure;

        double width, height, depth;

        // An enclosure that is missing or fails its own correctness check is not used; the cabinet
        // is drawn from the plate instead.
        if (enclosure == null || !enclosure.IsCorrect())
        {
            // Without an enclosure the cabinet is 100 mm wider and taller than the plate, so a 600
            // by 800 plate gives a 700 by 900 cabinet.
            width = plate.Width + 100;
            height = plate.Height + 100;
            depth = DepthWithoutEnclosure;
        }
        else
        {
            width = enclosure.Width;
            height = enclosure.Height;
            depth = enclosure.Depth;
        }

        // The plate face sits 22 mm behind the front plane, and rails, ducts and devices stand out
        // from it towards negative depth.
        const double front = -22;

        // The plate is centred across the width, so its left edge is half its width left of zero:
        // a 600 mm plate starts at -300.
        double left = -plate.Width / 2;
        // The plate is centred in height, so a 800 mm plate in a 1000 mm cabinet starts 100 mm
        // above the floor.
        double bottom = (height - plate.Height) / 2;

        var builder = ImmutableArray.CreateBuilder<IShellEntity>();

        builder.AddRange(Walls(-width / 2, width, depth, height));
        builder.Add(SceneBoxes.Box(left, front, bottom, plate.Width, PlateThickness, plate.Height, PlateColor));

        builder.AddRange(arrangement.Rails.Select(rail => Strip(rail, left, front, bottom, RailColor)));
        builder.AddRange(arrangement.Ducts.Select(duct => Strip(duct, left, front, bottom, DuctColor)));

        // Devices that are not placed have no place on the plate and are left out of the picture.
        foreach (ArrangedDevice device in arrangement.Devices.Where(device => device.IsPlaced))
        {
            IEnumerable<IShellEntity> model = Device(device,
                left + device.Bounds.Left,
                front - (device.Rail?.Depth ?? 0),
                bottom + device.Bounds.Bottom);

            builder.AddRange(model);
        }

        return builder.ToImmutable();
    }

    /// <summary>
    ///     The picture mirrored in width and depth.
    /// </summary>
    public static IDbGraphic TurnedToCorner(IDbGraphic scene)
    {
        Guard.ThrowIf.Argument.IsNull(scene);

        // A picture with no view turns into an empty one instead of failing.
        return new DbSpaceGraphics((scene.GraphicView?.Entities ?? Array.Empty<IShellEntity>())
                                                .Select(entity => HalfRound(entity, new Point3d(0, 0, 0)))
                                                .ToList());
    }

    /// <summary>
    /// Five walls are built, the front is left open: back, left, right, floor and roof, each one
    /// wall thickness thick.
    /// </summary>
    private static IEnumerable<IShellEntity> Walls(double x, double width, double depth, double height)
    {
        yield return SceneBoxes.Box(x, -WallThickness, 0, width, WallThickness, height, EnclosureColor);

        yield return SceneBoxes.Box(x, -depth, 0, WallThickness, depth, height, EnclosureColor);

        yield return SceneBoxes.Box(x + width - WallThickness, -depth, 0,
                                    WallThickness, depth, height, EnclosureColor);

        yield return SceneBoxes.Box(x, -depth, 0, width, depth, WallThickness, EnclosureColor);

        yield return SceneBoxes.Box(x, -depth, height - WallThickness,
                                    width, depth, WallThickness, EnclosureColor);
    }

    private static IShellEntity Strip(ArrangedStrip strip,
        double left, double front, double bottom, EntityColor color)
    {
        PlateRect bounds = strip.Bounds;

        return SceneBoxes.Box(left + bounds.Left, front - strip.Depth, bottom + bounds.Bottom,
                              bounds.Width, strip.Depth, bounds.Height, color);
    }

    /// <summary>
    ///     The picture of a placed device: its model when there is one, otherwise a box of its size.
    /// </summary>
    private static IEnumerable<IShellEntity> Device(ArrangedDevice device, double left, double back, double bottom)
    {
        // Records that give no 3D picture, or give one that is empty or has an invalid box, are
        // drawn as a plain box of the device size.
        IGraphicView? model = GraphicOf(device.Device as IDbGraphicProvider);

        if (model == null)
        {
            return [SceneBoxes.Box(left, back - device.Size.Depth, bottom,
                device.Size.Width, device.Size.Depth, device.Size.Height, DeviceColor)];
        }

        Point3d min = model.BoundBox.Min, max = model.BoundBox.Max;
        // The model is mirrored in width and depth, so its right edge lands at the left of the
        // place and its front at the back plane; the bottom is lifted so the lowest point rests on
        // the given bottom.
        var shift = new Point3d(left + max.X, back + min.Y, bottom - min.Z);

        return model.Entities.Select(entity => HalfRound(entity, shift)).ToList();
    }

    /// <summary>
    ///     The entity mirrored in width and depth and moved by the given shift.
    /// </summary>
    private static IShellEntity HalfRound(IShellEntity entity, Point3d shift) =>
        entity.TransformBy(shift, new Point3d(-1, 0, 0), new Point3d(0, -1, 0), new Point3d(0, 0, 1));

    /// <summary>
    ///     The model drawn in the catalog, with its entities laid out and its box present.
    /// </summary>
    private static IGraphicView? GraphicOf(IDbGraphicProvider? record)
    {
        IDbGraphic? picture = record?.Db3dView;

        if (picture?.GraphicView == null)
            return null;

        // Pictures set to pick their own size are scaled to the dimensions of the record before
        // they are used.
        IGraphicView graphic = picture.AutoSelectSize
            ? picture.GraphicView.GetScaledView3D((IObjectWithDimensions)record!)
            : picture.GraphicView;

        // Models with no entities or an invalid bound box count as missing, so the caller draws a
        // box instead.
        return graphic.Entities.Count > 0 && !graphic.BoundBox.IsInvalid() ? graphic : null;
    }
}
