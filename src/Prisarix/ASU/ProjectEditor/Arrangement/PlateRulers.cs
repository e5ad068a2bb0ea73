/*
 * Draws the bottom and left rulers of the plate editor and leaves the rest of the view to the
 * field. Paint fills both strips, then calls Ruler once per axis. Ruler clips to its strip, shades
 * the plate's extent and any marked part's band, and lets the tick routine draw ticks, skipping
 * tick labels that would land on the part's labels. It then draws the part's edges and labels on
 * top. Plate coordinates reach the screen through the transform fixed at construction, so a
 * changed transform or view size needs a new instance.
 */
using System;
using System.Collections.Immutable;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Prisarix.ASU.Arrangement;

namespace Prisarix.ASU.ProjectEditor.Arrangement;

/// <summary>
/// Линейки арматурной плиты по нижней и левой стороне поля. Размеры плиты и части
/// заданы в системе плиты, Y вверх; на экране Y идёт вниз.
///
/// Если задана размещённая часть плиты, линейки выделяют её полосу подкладкой,
/// граничными линиями и подписями её Left/Right или Bottom/Top.
/// </summary>
internal sealed class PlateRulers
{
    /// <summary>
    /// Thickness of each ruler strip in pixels. The field begins Size to the right of the left edge
    /// and ends Size above the bottom edge.
    /// </summary>
    public const double Size = 20;
    /// <summary>
    /// Length of a minor tick. Bottom-ruler labels sit below this length, so short ticks never
    /// cross them.
    /// </summary>
    private const double MinorTick = 4;
    private const double LabelSize = 10;
    private const double LabelGap = 2;

    // Подпись деления не рисуется, если встаёт на подпись размещённой части.
    // Линии делений остаются все.
    private const double LabelHeight = 16;
    /// <summary>
    /// Minimum on-screen distance between grid lines. For example, a step of 10 at scale 0.3 gives
    /// 3 px, so neither ruler draws any ticks.
    /// </summary>
    private const double SmallestTickSpacing = 4;

    private readonly PlatePaint _paint;
    private readonly PlateTransform _transform;
    private readonly PlateGrid _grid;
    private readonly Size _view;
    /// <summary>
    /// The bottom strip starts at x = Size, so it does not cover the corner square below the left
    /// ruler.
    /// </summary>
    private readonly Rect _bottom;
    private readonly Rect _left;

    public PlateRulers(
        PlatePaint paint,
        PlateTransform transform,
        PlateGrid grid,
        Size view)
    {
        Prisarix.Guard.ThrowIf.Argument.IsNull(paint, nameof(paint));
        Prisarix.Guard.ThrowIf.Argument.IsNull(transform, nameof(transform));

        _paint = paint;
        _transform = transform;
        _grid = grid;
        _view = view;
        // For a 300×200 view, the bottom strip is (20,180,280,20) and the left strip is
        // (0,0,20,180). The corner square (0,180,20,20) belongs to neither strip and holds the
        // unit label. Sizes clamp to zero in views smaller than Size.
        _bottom = new Rect(
            Size,
            Math.Max(view.Height - Size, 0),
            Math.Max(view.Width - Size, 0),
            Size);
        _left = new Rect(0, 0, Size, Math.Max(view.Height - Size, 0));
    }

    /// <summary>
    /// Step is in plate units, so multiplying by Scale gives the grid spacing in screen pixels.
    /// </summary>
    private bool HasTicks => _grid.Step * _transform.Scale >= SmallestTickSpacing;

    /// <summary>
    /// The area left for the plate once both rulers are taken out; it matches the strips built in
    /// the constructor.
    /// </summary>
    public static Rect FieldOf(Size view) =>
        new(Size, 0, Math.Max(view.Width - Size, 0), Math.Max(view.Height - Size, 0));

    /// <summary>
    /// True for points over either ruler, including the corner square: left of the left ruler's
    /// right edge or below the bottom ruler's top edge.
    /// </summary>
    public static bool Contain(Size view, Point at) =>
        at.X < Size || at.Y > view.Height - Size;

    /// <summary>
    /// With marked null, neither ruler draws a band, edges or part labels; only plate shading and
    /// ticks appear.
    /// </summary>
    public void Paint(PlateSize plate, PlateRect? marked, string unit)
    {
        Prisarix.Guard.ThrowIf.Argument.IsNull(unit, nameof(unit));
        var context = _paint.Context;
        var surface = _paint.Brush("SurfaceBrush");
        // The left background spans the full view height, so it also fills the corner square.
        context.DrawRectangle(surface, null, new Rect(0, 0, Size, _view.Height));
        context.DrawRectangle(surface, null, _bottom);

        // The plate runs from its origin to its full width and height, which gives the shaded
        // extent on both rulers.
        var field = new PlateRect(0, 0, plate.Width, plate.Height);
        Ruler(
            _bottom,
            SpanX(field),
            marked is { } markedx ? SpanX(markedx) : null,
            marked is { } labelsx ? MarkedLabelsX(labelsx) : NoLabels,
            TicksX,
            upright: false);
        Ruler(
            _left,
            SpanY(field),
            marked is { } markedy ? SpanY(markedy) : null,
            marked is { } labelsy ? MarkedLabelsY(labelsy) : NoLabels,
            TicksY,
            upright: true);

        // The half-pixel offsets put each 1-px hairline on a single pixel row or column along the
        // field's edges.
        var hairline = _paint.Pen("HairlineBrush", 1);
        context.DrawLine(hairline, new Point(Size - 0.5, 0), new Point(Size - 0.5, _view.Height));
        context.DrawLine(
            hairline,
            new Point(0, _bottom.Top + 0.5),
            new Point(_view.Width, _bottom.Top + 0.5));

        // The unit label is centred in the corner square under the left ruler.
        var unitLabel = _paint.Label(unit, LabelSize, "SecondaryTextBrush");
        context.DrawText(
            unitLabel,
            new Point((Size - unitLabel.Width) / 2, _bottom.Top + (Size - unitLabel.Height) / 2));
    }

    private static ImmutableArray<(FormattedText Text, Rect At)> NoLabels =>
        ImmutableArray<(FormattedText Text, Rect At)>.Empty;

    /// <summary>
    /// <paramref name="ticks"/> получает поля, уже занятые подписями размещённой части, —
    /// подписи делений, встающие на них, отбрасываются. Подписи части рисуются поверх
    /// делений на своей подкладке.
    /// </summary>
    private void Ruler(
        Rect ruler,
        Rect plate,
        Rect? part,
        ImmutableArray<(FormattedText Text, Rect At)> partLabels,
        Action<ImmutableArray<Rect>> ticks,
        bool upright)
    {
        var context = _paint.Context;
        // The clip keeps shading, bands and labels of a part scrolled partly out of view inside
        // this strip; Pop at the end removes it.
        context.PushClip(new RectangleGeometry(ruler));
        context.DrawRectangle(_paint.Brush("PlateBrush"), null, plate);
        if (part is { } band)
        {
            context.DrawRectangle(_paint.Brush("AccentTintBrush"), null, band);
        }

        // Ticks come after the shading but before the edges and part labels, so those are drawn
        // over the ticks.
        ticks(partLabels.Select(label => label.At).ToImmutableArray());

        if (part is { } edged)
        {
            Edges(edged, upright);
        }

        var tint = _paint.Brush("AccentTintBrush");
        foreach (var (text, at) in partLabels)
        {
            context.DrawRectangle(tint, null, at);
            Draw(text, at, upright);
        }

        context.Pop();
    }

    /// <summary>
    /// Подписи границ размещённой части. Подпись основной границы идёт первой;
    /// вторая добавляется, только если помещается рядом с первой, не касаясь её.
    /// </summary>
    private ImmutableArray<(FormattedText Text, Rect At)> MarkedLabelsX(PlateRect part)
    {
        var span = SpanX(part);
        var left = _paint.Label(Number(part.Left), LabelSize, "AccentTextBrush");
        var right = _paint.Label(Number(part.Right), LabelSize, "AccentTextBrush");
        // For example, a span from 100 to 140 with two 20-px labels puts the left label at 102–122
        // and the right label at 118–138. Since 118 is not greater than 124, only the left label
        // is kept.
        var atLeft = new Rect(span.Left + LabelGap, LabelTop(left), left.Width, left.Height);
        var atRight = new Rect(span.Right - LabelGap - right.Width, LabelTop(right), right.Width, right.Height);
        return atRight.Left > atLeft.Right + LabelGap
            ? ImmutableArray.Create((left, atLeft), (right, atRight))
            : ImmutableArray.Create((left, atLeft));
    }

    private ImmutableArray<(FormattedText Text, Rect At)> MarkedLabelsY(PlateRect part)
    {
        var span = SpanY(part);
        var bottom = _paint.Label(Number(part.Bottom), LabelSize, "AccentTextBrush");
        var top = _paint.Label(Number(part.Top), LabelSize, "AccentTextBrush");
        // The rectangle is text-height wide and text-width tall because the label is drawn
        // rotated. The bottom label ends LabelGap above the part's lower screen edge.
        var atBottom = new Rect(LabelLeft(bottom), span.Bottom - LabelGap - bottom.Width, bottom.Height, bottom.Width);
        var atTop = new Rect(LabelLeft(top), span.Top + LabelGap, top.Height, top.Width);
        // Screen Y grows downward, so the top label must end at least LabelGap above where the
        // bottom label begins.
        return atTop.Bottom < atBottom.Top - LabelGap
            ? ImmutableArray.Create((bottom, atBottom), (top, atTop))
            : ImmutableArray.Create((bottom, atBottom));
    }

    /// <summary>
    /// Границы полосы — двумя тонкими линиями поперёк линейки.
    /// </summary>
    private void Edges(Rect band, bool upright)
    {
        var pen = _paint.Pen("AccentBrush", 1);
        if (upright)
        {
            // Only the coordinate across the strip is snapped by Crisp; the line runs the full
            // band width.
            _paint.Context.DrawLine(pen, new Point(band.Left, PlatePaint.Crisp(band.Top)), new Point(band.Right, PlatePaint.Crisp(band.Top)));
            _paint.Context.DrawLine(pen, new Point(band.Left, PlatePaint.Crisp(band.Bottom)), new Point(band.Right, PlatePaint.Crisp(band.Bottom)));
        }
        else
        {
            _paint.Context.DrawLine(pen, new Point(PlatePaint.Crisp(band.Left), band.Top), new Point(PlatePaint.Crisp(band.Left), band.Bottom));
            _paint.Context.DrawLine(pen, new Point(PlatePaint.Crisp(band.Right), band.Top), new Point(PlatePaint.Crisp(band.Right), band.Bottom));
        }
    }

    private void Draw(FormattedText text, Rect at, bool upright)
    {
        if (!upright)
        {
            _paint.Context.DrawText(text, at.TopLeft);
            return;
        }

        // Подпись левой линейки повёрнута: текст идёт снизу вверх.
        _paint.Context.PushTransform(new RotateTransform(-90, at.Left, at.Bottom));
        _paint.Context.DrawText(text, at.BottomLeft);
        _paint.Context.Pop();
    }

    private Rect SpanX(PlateRect rect)
    {
        // When Right lies left of Left, the width clamps to zero and the band becomes empty.
        var start = _transform.ToView(rect.Left, 0).X;
        var right = _transform.ToView(rect.Right, 0).X;
        return new Rect(start, _bottom.Top, Math.Max(right - start, 0), Size);
    }

    private Rect SpanY(PlateRect rect)
    {
        // Top maps to the smaller screen Y because the transform flips the axis.
        var top = _transform.ToView(0, rect.Top).Y;
        var bottom = _transform.ToView(0, rect.Bottom).Y;
        return new Rect(0, top, Size, Math.Max(bottom - top, 0));
    }

    private void TicksX(ImmutableArray<Rect> taken)
    {
        if (!HasTicks)
        {
            return;
        }

        var pen = _paint.Pen("RulerTickBrush", 1);
        // The strip's two ends are converted back to plate X, so only grid lines visible in the
        // ruler are enumerated.
        var (from, _) = _transform.ToPlate(_bottom.TopLeft);
        var (to, _) = _transform.ToPlate(_bottom.TopRight);
        foreach (var (index, plate) in _grid.Lines(from, to))
        {
            var x = PlatePaint.Crisp(_transform.ToView(plate, 0).X);
            // A line whose index is a multiple of LinesPerLabel gets a full-height tick and a
            // label; others get a short tick at the field edge. With LinesPerLabel 5, indices 0, 5
            // and 10 are labelled.
            if (index % _grid.LinesPerLabel != 0)
            {
                _paint.Context.DrawLine(pen, new Point(x, _bottom.Top), new Point(x, _bottom.Top + MinorTick));
                continue;
            }

            _paint.Context.DrawLine(pen, new Point(x, _bottom.Top), new Point(x, _bottom.Bottom));
            var text = _paint.Label(Number(plate), LabelSize, "SecondaryTextBrush");
            var place = new Rect(x + LabelGap, LabelTop(text), text.Width, text.Height);
            // A label is dropped if it meets any part label's rectangle, but its tick line stays.
            if (!taken.Any(other => other.IntersectsWith(place)))
            {
                Draw(text, place, upright: false);
            }
        }
    }

    private void TicksY(ImmutableArray<Rect> taken)
    {
        if (!HasTicks)
        {
            return;
        }

        var pen = _paint.Pen("RulerTickBrush", 1);
        // The range runs from the bottom of the strip, which is the lower plate Y, up to its top.
        var (_, from) = _transform.ToPlate(_left.BottomLeft);
        var (_, to) = _transform.ToPlate(_left.TopLeft);
        foreach (var (index, plate) in _grid.Lines(from, to))
        {
            var y = PlatePaint.Crisp(_transform.ToView(0, plate).Y);
            if (index % _grid.LinesPerLabel != 0)
            {
                // Minor ticks hang from the right edge of the strip, next to the field.
                _paint.Context.DrawLine(pen, new Point(_left.Right - MinorTick, y), new Point(_left.Right, y));
                continue;
            }

            _paint.Context.DrawLine(pen, new Point(_left.Left, y), new Point(_left.Right, y));
            var text = _paint.Label(Number(plate), LabelSize, "SecondaryTextBrush");
            // The rotated label sits just above the tick on screen, ending LabelGap before it.
            var place = new Rect(LabelLeft(text), y - LabelGap - text.Width, text.Height, text.Width);
            if (!taken.Any(other => other.IntersectsWith(place)))
            {
                Draw(text, place, upright: true);
            }
        }
    }

    /// <summary>
    /// Подпись нижней линейки стоит под короткими делениями, по центру оставшейся высоты.
    /// </summary>
    private double LabelTop(FormattedText text) =>
        _bottom.Top + MinorTick + (LabelHeight - text.Height) / 2;

    /// <summary>
    /// This centres the rotated label's height within the first LabelHeight pixels of the left
    /// strip; for example, a text height of 13 gives 1.5.
    /// </summary>
    private static double LabelLeft(FormattedText text) =>
        (LabelHeight - text.Height) / 2;

    /// <summary>
    /// The value is shown with at most one decimal in the current culture, so a converted 12.0
    /// shows as "12" and 12.5 as "12.5".
    /// </summary>
    private static string Number(double millimetres) => ShownMillimetres.Of(millimetres).ToString("0.#", CultureInfo.CurrentCulture);
}
