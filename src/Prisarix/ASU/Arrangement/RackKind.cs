/*
 * Gives the cabinet's 19-inch rack surface its behaviour: strips (rails and ducts) can only stand
 * on whole units of the rack field. Pointer heights, step moves, typed unit numbers and material
 * changes are each turned into a UnitSpan through RackField. A span is accepted only if no other
 * strip on the surface overlaps it. The same field sets the surface size, the scene position of
 * the uprights and the strip bounds, so every answer follows the cabinet's unit count and
 * numbering direction.
 */
using System;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.Common.Guard;
using Prisarix.Graphic.EntityGraphics;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.Utils.Point3d;

namespace Prisarix.ASU.Arrangement;

/// <summary>Поверхность 19-дюймовой стойки шкафа с нумерацией юнитов.</summary>
internal sealed class RackKind : SurfaceKind
{
    /// <summary>Наибольший отступ стоек от края корпуса по глубине.</summary>
    private const double FaceFromFront = 100.0;

    /// <summary>Толщина стойки.</summary>
    private const double UprightThickness = 2.0;

    /// <summary>Ширина стойки: половина разницы между шириной поля и прорезью.</summary>
    private const double UprightWidth = (RackUnits.FieldWidth - RackUnits.Opening) / 2;

    /// <summary>Стойка шкафа из модели.</summary>
    private readonly Prisarix.ObjectLib.WireCommon.Db.DbScs.Boards.DbScsShellDistr _rack;

    /// <summary>Поле: число установленных юнитов и направление нумерации.</summary>
    private readonly RackField _field;

    public RackKind(DbAsuCabinet cabinet)
    {
        Guard.ThrowIf.Argument.IsNull(cabinet, nameof(cabinet));
        _rack = cabinet.Rack;
        // With no rack in the model the field falls back to RackUnits.Default (42 units); a rack's
        // cell count is raised to at least 1, so the field height is never zero.
        _field = new RackField(
            _rack is not null ? Math.Max(1, _rack.DbCellCount) : RackUnits.Default,
            UnitOrder.Of(cabinet.UnitNumbering));
        Size = new PlateSize(RackUnits.FieldWidth, _field.Height);
    }

    public override AsuPlacementSurface Side => AsuPlacementSurface.RACK;

    public override PlateSize Size { get; }

    public override StripAccessory Rails => StripAccessory.RackRail;

    public override StripAccessory Ducts => StripAccessory.RackDuct;

    public override RackField? Field => _field;

    public override bool HoldsLooseDevices => false;

    public override bool StripsResize => false;

    public override StripPlace NewStrip(ArrangedSurface surface)
    {
        Guard.ThrowIf.Argument.IsNull(surface, nameof(surface));
        // A new strip goes one unit above the highest last unit of any existing strip, or at unit
        // 1 on an empty surface; it is not checked against the field size.
        var top = StripsOf(surface).Select(strip => SpanOf(strip).Last).DefaultIfEmpty(0).Max();
        return new StripPlace(0, 0, top + 1);
    }

    public override StripPlace? Settle(ArrangedSurface surface, ArrangedStrip strip, double x, double y)
    {
        Guard.ThrowIf.Argument.IsNull(surface, nameof(surface));
        Guard.ThrowIf.Argument.IsNull(strip, nameof(strip));
        // The pointer y is taken as the strip's centre, so half its thickness is subtracted to get
        // its bottom before snapping; x is ignored on a rack.
        return PlaceIfFree(surface, strip, NearestTo(y - strip.Thickness / 2, strip));
    }

    public override StripPlace? Step(ArrangedSurface surface, ArrangedStrip strip, double x, double dy)
    {
        Guard.ThrowIf.Argument.IsNull(surface, nameof(surface));
        Guard.ThrowIf.Argument.IsNull(strip, nameof(strip));
        // Only the sign of dy matters: each call moves the strip by exactly one unit, up for
        // positive dy.
        var direction = dy > 0 ? 1 : dy < 0 ? -1 : 0;
        if (direction is 0) return null;

        var span = SpanOf(strip);
        var next = _field.Moved(span, direction);
        var outside = _field.UnitsOutside(next);
        // A move is accepted if the new span is fully inside the field, or if it sticks out by
        // fewer units than before; a strip left partly outside can therefore be walked back in,
        // but never pushed further out.
        if (outside <= 0 || outside < _field.UnitsOutside(span)) return PlaceIfFree(surface, strip, next);

        return null;
    }

    public override StripPlace? AtUnit(ArrangedSurface surface, ArrangedStrip strip, int first)
    {
        Guard.ThrowIf.Argument.IsNull(surface, nameof(surface));
        Guard.ThrowIf.Argument.IsNull(strip, nameof(strip));
        var overlay = new UnitSpan(first, RackUnits.Of(strip.Thickness));
        // A typed unit number is not clamped: a span that does not fit wholly in the field is
        // rejected.
        return _field.Holds(overlay) ? PlaceIfFree(surface, strip, overlay) : null;
    }

    public override StripPlace? Renumbered(ArrangedStrip strip)
    {
        Guard.ThrowIf.Argument.IsNull(strip, nameof(strip));
        var span = SpanOf(strip);
        // Renumbering keeps the strip on the same physical rows and only recounts its first unit
        // in the opposite direction, so no overlap check is needed.
        return _field.Holds(span) ? new StripPlace(0, 0, _field.Flipped(span).First) : null;
    }

    public override StripPlace? WithMaterial(ArrangedSurface surface, ArrangedStrip strip, Prisarix.Data.IDbObject material)
    {
        Guard.ThrowIf.Argument.IsNull(surface, nameof(surface));
        Guard.ThrowIf.Argument.IsNull(strip, nameof(strip));
        Guard.ThrowIf.Argument.IsNull(material, nameof(material));
        // The strip keeps its first unit, and the span size is taken from the new material; the
        // change is refused if the longer span leaves the field or meets another strip.
        var overlay = new UnitSpan(strip.Placement.RackUnit, strip.Accessory.UnitsOf(material));
        return _field.Holds(overlay) ? PlaceIfFree(surface, strip, overlay) : null;
    }

    internal override PlateRect BoundsOf(DbAsuCabinetPlacement strip, double thickness)
    {
        Guard.ThrowIf.Argument.IsNull(strip, nameof(strip));
        // The rectangle's height is the strip's own thickness, while its bottom is snapped to the
        // unit grid.
        return new PlateRect(0, _field.BottomOf(new UnitSpan(strip.RackUnit, RackUnits.Of(thickness))), RackUnits.FieldWidth, thickness);
    }

    internal override PartLanding LandStrip(ArrangedSurface surface, ArrangedStrip strip, PlateRect at, double x)
    {
        Guard.ThrowIf.Argument.IsNull(surface, nameof(surface));
        Guard.ThrowIf.Argument.IsNull(strip, nameof(strip));

        var span = NearestTo(at.Bottom, strip);
        return new PartLanding(
            new PlateRect(0, _field.BottomOf(span), RackUnits.FieldWidth, strip.Thickness),
            null,
            null,
            IsFree(surface, strip, span));
    }

    internal override Point3d SceneOrigin(PartSize frame)
    {
        var face = Math.Min(FaceFromFront, frame.Depth / 2);
        // Example: a frame 600 deep gives face 100 and y = -500; a frame 150 deep gives face 75
        // and y = -75. z centres the field in the frame height.
        return new Point3d(-Size.Width / 2, -frame.Depth + face, (frame.Height - Size.Height) / 2);
    }

    /// <summary>
    /// Two uprights of 16.3 mm ((482.6 - 450) / 2) by 2 mm, at the left and right edges of the
    /// field, running its full height.
    /// </summary>
    internal override ImmutableArray<(SceneBox Box, EntityColor Color)> Backing(Point3d origin, PartSize frame) =>
        ImmutableArray.Create(
            (new SceneBox(origin.X, origin.Y, origin.Z, UprightWidth, UprightThickness, Size.Height),
                ArrangementScene.RailColor),
            (new SceneBox(origin.X + Size.Width - UprightWidth, origin.Y, origin.Z, UprightWidth, UprightThickness, Size.Height),
                ArrangementScene.RailColor));

    internal override PartSize FrameWithoutSizes() =>
        PartSize.Of(_rack) ?? base.FrameWithoutSizes();

    /// <summary>Юниты, которыми занятие стоит ближе всего к высоте <paramref name="bottom"/>.</summary>
    private UnitSpan NearestTo(double bottom, ArrangedStrip strip)
    {
        var at = _field.At(bottom, RackUnits.Of(strip.Thickness));
        // Clamps the first unit into 1..Units - Size + 1; for example, with 42 units and a 2-unit
        // strip, a first unit of 45 becomes 41.
        return at with { First = Math.Max(1, Math.Min(at.First, _field.Units - at.Size + 1)) };
    }

    /// <summary>Место <paramref name="span"/>, если под ним нет других плашек.</summary>
    private static StripPlace? PlaceIfFree(ArrangedSurface surface, ArrangedStrip strip, UnitSpan span) =>
        IsFree(surface, strip, span) ? new StripPlace(0, 0, span.First) : null;

    /// <summary>Не лежат ли юниты <paramref name="span"/> под другими плашками.</summary>
    private static bool IsFree(ArrangedSurface surface, ArrangedStrip strip, UnitSpan span) =>
        !StripsOf(surface).Any(other => other.Placement.DbId != strip.Placement.DbId && SpanOf(other).Overlaps(span));

    /// <summary>Все плашки поверхности: рельсы и короба.</summary>
    private static ImmutableArray<ArrangedStrip> StripsOf(ArrangedSurface surface) =>
        surface.Rails.Concat<ArrangedStrip>(surface.Ducts).ToImmutableArray();

    /// <summary>Юниты, которыми плашка стоит в шкафу.</summary>
    private static UnitSpan SpanOf(ArrangedStrip strip) =>
        new(strip.Placement.RackUnit, RackUnits.Of(strip.Thickness));
}
