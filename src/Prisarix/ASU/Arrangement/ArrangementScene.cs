using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;

using Prisarix.Graphic.EntityGraphics;
using Prisarix.Graphic.Interfaces;
using Prisarix.Graphic.Services;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.Utils.Point3d;

namespace Prisarix.ASU.Arrangement
{
    /// <summary>
    /// Построение сцен расположения шкафа: закрытой <see cref="ShutScene"/> и
    /// открытой <see cref="CabinetScene"/>.
    /// </summary>
    public static class ArrangementScene
    {
        /// <summary>
        /// Цвет оклейки оболочки.
        /// </summary>
        public static EntityColor EnclosureColor
            => new EntityColor(225, 228, 232);

        /// <summary>
        /// Цвет материала плоскостей.
        /// </summary>
        public static EntityColor PlateColor
            => new EntityColor(196, 200, 204);

        /// <summary>
        /// Цвет рейки крепления.
        /// </summary>
        public static EntityColor RailColor
            => new EntityColor(150, 158, 166);

        /// <summary>
        /// Цвет зоны кабелеввода.
        /// </summary>
        private static EntityColor DuctColor
            => new EntityColor(128, 132, 136);

        /// <summary>
        /// Цвет устройства.
        /// </summary>
        public static EntityColor DeviceColor
            => new EntityColor(12, 175, 168);

        private const double WallThickness = 1.5; // Толщина стены оболочки

        /// <summary>
        /// Строит сцену закрытого шкафа: оболочку и стороны, отображаемые в закрытом виде, с их частями.
        /// </summary>
        /// <param name="arrangement">расположение панели.</param>
        public static ShutScene Shut(CabinetArrangement arrangement)
        {
            Guard.ThrowIf.Argument.IsNull(arrangement, nameof(arrangement));

            PartSize frame = Frame(arrangement.Cabinet);
            List<(ArrangedPart part, IShellEntity entity)> drawn = Drawn(
                Enclosure(arrangement.Cabinet, frame),
                frame,
                arrangement.Sides.Where(side => side.Kind.DrawnShut)).ToList();

            ImmutableArray<SceneDevice>.Builder devices = ImmutableArray.CreateBuilder<SceneDevice>();

            // The index is taken before grouping, so each device gets the positions of its
            // entities in the final entity array; a device drawn as several model entities gets
            // several indices.
            foreach (IGrouping<ArrangedPart, (ArrangedPart part, int index)> group in drawn.Select(
                static (drawn, index) => (drawn.part, index)).GroupBy(static drawn => drawn.part))
            {
                // Only devices are collected; rails, ducts, walls and backings get no SceneDevice.
                if (group.Key is ArrangedDevice device)
                {
                    devices.Add(new SceneDevice(device, group.Select(static drawn => drawn.index).ToImmutableArray()));
                }
            }

            return new ShutScene(
                drawn.Select(static drawn => drawn.entity).ToImmutableArray(),
                devices.ToImmutable());
        }

        /// <summary>
        /// Строит сцену открытого шкафа: стенки оболочки и все стороны с их частями; для каждой сущности — идентификатор строки её части.
        /// </summary>
        /// <param name="arrangement">расположение панели.</param>
        public static CabinetScene WithDoorOpen(CabinetArrangement arrangement)
        {
            Guard.ThrowIf.Argument.IsNull(arrangement, nameof(arrangement));

            PartSize frame = Frame(arrangement.Cabinet);

            List<(ArrangedPart part, IShellEntity entity)> drawn = Drawn(WallsOf(frame), frame, arrangement.Sides).ToList();

            return new CabinetScene(
                drawn.Select(static drawn => drawn.entity).ToImmutableArray(),
                drawn.Select(static drawn => drawn.part?.Row?.DbId).ToImmutableArray());
        }

        /// <summary>
        /// Ближайшая часть, пересекаемая лучом из точки <paramref name="from"/> в направлении <paramref name="direction"/>;
        /// null, если первыми пересекаются стенка или подложка стороны либо луч не пересекает ничего.
        /// </summary>
        public static ArrangedPart? PartAlong(CabinetArrangement arrangement, Point3d from, Point3d direction)
        {
            Guard.ThrowIf.Argument.IsNull(arrangement, nameof(arrangement));

            PartSize frame = Frame(arrangement.Cabinet);

            ImmutableArray<(ArrangedSurface side, Point3d origin)> sides = arrangement.Sides
                .Select(side => (side, origin: side.Kind.SceneOrigin(frame))).ToImmutableArray();

            // Walls and side backings are paired with a null part so that a hit on them hides any
            // part behind and returns null; rails, ducts and devices carry their own part.
            IEnumerable<(ArrangedPart? part, SceneBox box)> boxes = Walls(frame)
                .Concat(sides.SelectMany(side => side.side.Kind.Backing(side.origin, frame).Select(static backing => backing.Item1)))
                .Select(static box => ((ArrangedPart?)null, box))
                .Concat(sides.SelectMany(side => BoxesOf(side.side, side.origin)));

            ArrangedPart? hit = null;
            double nearest = double.PositiveInfinity;

            foreach ((ArrangedPart? part, SceneBox box) in boxes)
            {
                // Strict less-than keeps the first box on a tie, and walls and backings come first
                // in the sequence, so on an equal distance they win and the result is null.
                if (box.Along(from, direction) is double travel && travel < nearest)
                {
                    nearest = travel;
                    hit = part;
                }
            }

            return hit;
        }

        /// <summary>
        /// Поворачивает сущности сцены на 180° вокруг вертикальной оси.
        /// </summary>
        public static ImmutableArray<IShellEntity> TurnedHalfRound(IEnumerable<IShellEntity> scene)
        {
            Guard.ThrowIf.Argument.IsNull(scene, nameof(scene));

            // The turn is about the origin with no shift, so (x, y, z) becomes (-x, -y, z).
            return scene.Select(static entity => HalfRound(entity, new Point3d(0, 0, 0))).ToImmutableArray();
        }

        /// <summary>
        /// Габариты шкафа: размеры оболочки, если они корректны, иначе рамка первой стороны шкафа.
        /// </summary>
        public static PartSize Frame(DbAsuCabinet cabinet)
        {
            Guard.ThrowIf.Argument.IsNull(cabinet, nameof(cabinet));

            // An enclosure is used only if it provides graphics and reports itself correct;
            // otherwise the frame falls back to the first side of the cabinet, so SidesOf must
            // return at least one side.
            return cabinet.Enclosure is IDbGraphicProvider { } provider && provider.IsCorrect()
                ? new PartSize(provider.Width, provider.Height, provider.Depth)
                : SurfaceKind.SidesOf(cabinet)[0].FrameWithoutSizes();
        }

        // Стенки оболочки толщиной WallThickness по габаритам шкафа, центрированные по ширине.
        private static IEnumerable<SceneBox> Walls(PartSize frame)
        {
            // Walls are centred on x = 0 and extend backwards from y = 0 to -Depth; for Width 600
            // they span x from -300 to 300.
            double left = -frame.Width / 2;
            double width = frame.Width;
            double depth = frame.Depth;
            double height = frame.Height;

            // The wall at y = 0 to -WallThickness is the back wall of this half-turned frame, its
            // face at zero depth.
            yield return new SceneBox(left, -WallThickness, 0, width, WallThickness, height);
            yield return new SceneBox(left, -depth, 0, WallThickness, depth, height);
            yield return new SceneBox(left + width - WallThickness, -depth, 0, WallThickness, depth, height);
            yield return new SceneBox(left, -depth, 0, width, depth, WallThickness); // Дно
            yield return new SceneBox(left, -depth, height - WallThickness, width, depth, WallThickness); // Верх
        }

        private static IEnumerable<IShellEntity> WallsOf(PartSize frame)
            => Walls(frame).Select(static wall => wall.Entity(EnclosureColor));

        private static IEnumerable<IShellEntity> Enclosure(DbAsuCabinet cabinet, PartSize frame)
            => cabinet.Enclosure is IDbGraphicProvider { } provider && provider.IsCorrect()
                && PartGraphic.Of(provider) is { } model ? Fitted(model) : WallsOf(frame);

        // Модель оболочки, повёрнутая на 180°: центр по ширине в начало, передняя грань на нулевую глубину, низ на нулевую высоту.
        private static IEnumerable<IShellEntity> Fitted(IGraphicView model)
        {
            Point3d min = model.BoundBox.Min;
            Point3d max = model.BoundBox.Max;
            // X takes the middle of the width, so after the half turn the model is centred on
            // zero; for Min.X = 0 and Max.X = 600 the shift X is 300, mapping x 0 to 300 and 600
            // to -300. Z uses -Min.Z because z keeps its sign, so Min.Z lands on zero.
            Point3d shift = new((min.X + max.X) / 2, min.Y, -min.Z);

            return model.Entities.Select(entity => HalfRound(entity, shift));
        }

        private static IEnumerable<(ArrangedPart? part, IShellEntity entity)> Drawn(
            IEnumerable<IShellEntity> enclosure,
            PartSize frame,
            IEnumerable<ArrangedSurface> sides)
            => enclosure.Select(static entity => ((ArrangedPart?)null, entity))
                .Concat(sides.SelectMany(side => SideDrawn(side, frame)));

        private static IEnumerable<(ArrangedPart? part, IShellEntity entity)> SideDrawn(ArrangedSurface side, PartSize frame)
        {
            Point3d origin = side.Kind.SceneOrigin(frame);

            return side.Kind.Backing(origin, frame).Select(static backing => ((ArrangedPart?)null, backing.Item1.Entity(backing.Item2)))
                .Concat(PartsOf(side, origin));
        }

        private static IEnumerable<(ArrangedPart? part, IShellEntity entity)> PartsOf(ArrangedSurface surface, Point3d origin)
            => surface.Rails.Select(rail => ((ArrangedPart?)rail, (IShellEntity)BoxOf(rail, origin).Entity(RailColor)))
                .Concat(surface.Ducts.Select(duct => ((ArrangedPart?)duct, (IShellEntity)BoxOf(duct, origin).Entity(DuctColor))))
                .Concat(surface.Devices.SelectMany(device => Device(device, BoxOf(device, origin)).Select(entity => ((ArrangedPart?)device, (IShellEntity)entity))));

        // Те же боксы, что рисует PartsOf, — каждый со своей частью, для поиска части лучом (PartAlong).
        private static IEnumerable<(ArrangedPart? part, SceneBox box)> BoxesOf(ArrangedSurface surface, Point3d origin)
            => surface.Rails.Concat<ArrangedStrip>(surface.Ducts).Select(strip => ((ArrangedPart?)strip, BoxOf(strip, origin)))
                .Concat(surface.Devices.Select(device => ((ArrangedPart?)device, BoxOf(device, origin))));

        private static SceneBox BoxOf(ArrangedStrip strip, Point3d origin)
        {
            PlateRect rect = strip.Bounds;

            // Strips are placed behind the origin plane: y runs from origin.Y - Depth up to
            // origin.Y.
            return new SceneBox(origin.X + rect.Left, origin.Y - strip.Depth, origin.Z + rect.Bottom, rect.Width, strip.Depth, rect.Height);
        }

        private static SceneBox BoxOf(ArrangedDevice device, Point3d origin)
        {
            PartSize size = device.Size;

            return new SceneBox(
                origin.X + device.Bounds.Left,
                origin.Y - device.FromFace - size.Depth,
                origin.Z + device.Bounds.Bottom,
                size.Width,
                size.Depth,
                size.Height);
        }

        // Модель устройства, повёрнутая и совмещённая с его боксом; без модели — сам бокс.
        private static IEnumerable<IShellEntity> Device(ArrangedDevice device, SceneBox box)
        {
            if (PartGraphic.Of(device.Device as IDbGraphicProvider) is not { } model)
            {
                return new[] { box.Entity(DeviceColor) };
            }

            Point3d min = model.BoundBox.Min;
            Point3d max = model.BoundBox.Max;
            // The model is mirrored in X and Y, so its Max.X lands on box.X and its Min.Y lands on
            // the face at box.Y + box.Depth; its Min.Z lands on box.Z.
            Point3d shift = new(box.X + max.X, box.Y + box.Depth + min.Y, box.Z - min.Z);

            // The list is materialised so the model entities are transformed once, not on every
            // enumeration.
            return model.Entities.Select(entity => HalfRound(entity, shift)).ToList();
        }

        // Поворот на 180° вокруг вертикальной оси со сдвигом: точка (x,y,z) → (сдвиг.X - x, сдвиг.Y - y, сдвиг.Z + z).
        private static IShellEntity HalfRound(IShellEntity entity, Point3d shift)
            => entity.TransformBy(shift, new Point3d(-1, 0, 0), new Point3d(0, -1, 0), new Point3d(0, 0, 1));
    }
}
