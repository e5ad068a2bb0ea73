/*
 * Reads and rebuilds a sheet's picture on the drawing. Picked turns symbol nodes that have a
 * non-empty key into tag and position pairs, with the position divided by the sheet scale, and
 * Drawn does the same for every live symbol node. ReturnHome puts each symbol that reports itself
 * moved back at its home times the scale. Redraw works only on the open paper: it creates new
 * sheet, line and symbol nodes and new frames, then deletes the old nodes and any old frames it
 * did not keep. If creation fails, only the new objects are erased, so the old picture stays.
 * Picture coordinates are unscaled and are multiplied by the sheet scale when they are placed.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;

using Prisarix.Acad;
using Prisarix.Acad.Net;
using Prisarix.Acad.Objects;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;

namespace Prisarix.ASU.AddIn.Reports.Sheets;

/// <summary>Рисунок листа на чертеже: считывание того, что нарисовано сейчас, и перерисовка по новому разбору.</summary>
[Component]
public sealed partial class SchemeSheetObjects : ISchemeSheetObjects
{
    // Допуск совпадения углов рамок.
    private const double CornerTolerance = 0.5;

    private readonly IAcadNetFactory _netFactory;
    private readonly IWoObjectFactory _objectFactory;
    /// <summary>
    /// The sheet supplies the paper id, the scale and the view; its scale converts between drawing
    /// units and picture coordinates.
    /// </summary>
    private readonly IActiveSheet _sheet;
    private readonly ISchemeTemplate _template;

    /// <summary>Создаёт рисунок листа.</summary>
    /// <param name="netFactory">Фабрика сетей чертежа.</param>
    /// <param name="objectFactory">Фабрика объектов чертежа.</param>
    /// <param name="sheet">Сам открытый лист.</param>
    /// <param name="template">Рамка и блок индикации листа.</param>
    public SchemeSheetObjects(
        IAcadNetFactory netFactory,
        IWoObjectFactory objectFactory,
        IActiveSheet sheet,
        ISchemeTemplate template)
    {
        Guard.ThrowIf.Argument.IsNull(netFactory);
        Guard.ThrowIf.Argument.IsNull(objectFactory);
        Guard.ThrowIf.Argument.IsNull(sheet);
        Guard.ThrowIf.Argument.IsNull(template);
        _netFactory = netFactory;
        _objectFactory = objectFactory;
        _sheet = sheet;
        _template = template;
    }

    /// <inheritdoc />
    public ImmutableArray<DrawnSymbol> Drawn() => Picked(Alive<SchemeSymbolNode>(_netFactory.NewNet(), 7201));

    /// <inheritdoc />
    public ImmutableArray<DrawnSymbol> Picked(IEnumerable<IAcadObject> objects)
    {
        Guard.ThrowIf.Argument.IsNull(objects);
        // The scale is read once, so every symbol in one call is divided by the same value: a node
        // at (200, 100) on a sheet of scale 2 gives (100, 50).
        var scale = _sheet.Scale;
        return Symbols(objects).Select(node => DrawnOf(node, scale)).ToImmutableArray();
    }

    /// <inheritdoc />
    public int? PaperOf(IEnumerable<IAcadObject> objects)
    {
        Guard.ThrowIf.Argument.IsNull(objects);
        // The first keyed symbol alone decides the paper; the result is null when no object is a
        // keyed symbol node.
        return Symbols(objects).FirstOrDefault()?.AcId.paperId;
    }

    /// <inheritdoc />
    public bool ReturnHome(IEnumerable<IAcadObject> objects)
    {
        Guard.ThrowIf.Argument.IsNull(objects);
        var scale = _sheet.Scale;
        // The moved nodes are listed before any of them is changed, so the returned flag counts
        // only symbols that were off their home.
        var moved = Symbols(objects).Where(node => DrawnOf(node, scale).Moved).ToList();
        foreach (var node in moved)
        {
            node.ComplexPosition = node.Tag.Home * scale;
            node.SaveMe();
        }

        return moved.Count > 0;
    }

    /// <inheritdoc />
    public bool Redraw(
        int paperId,
        ImmutableArray<SheetDrawing> sheets,
        ImmutableArray<SheetSymbol> symbols)
    {
        // A request for a paper other than the open one changes nothing and returns false.
        if (_sheet.PaperId != paperId)
        {
            return false;
        }

        var net = _netFactory.NewNet();
        var scale = _sheet.Scale;
        // Existing nodes of all three types are collected before anything is created, so the new
        // nodes never end up in the erase list.
        var before = Types.SelectMany(type => Alive<AcadComplex>(net, type)).ToImmutableArray();
        var framesBefore = FramesOf(net, before, scale);
        // Frames kept in place go here so the final cleanup skips them; paint collects every new
        // object so that a failure can remove them.
        var frames = new List<AcadBlockObject>();
        var paint = new List<AcadNode>();
        try
        {
            foreach (var sheetDrawing in sheets)
            {
                var corner = new Point3d(sheetDrawing.Left, 0.0, 0.0);
                var node = Create<SchemeSheetNode>(net, corner * scale);
                paint.Add(node);
                // A new frame may take the place of the old frame at this corner, or of the
                // leftmost old frame; with no new frame, an old frame at the same corner is kept.
                AcadBlockObject? frame = sheetDrawing.Frame is { } sheetFrame
                    ? _template.PutFrame(net, corner * scale, sheetFrame.Stamp, Replaced(framesBefore, corner))
                    : null;
                if (frame is not null)
                {
                    paint.Add(frame);
                }
                else if (At(framesBefore, corner) is { } kept)
                {
                    frame = kept;
                    frames.Add(kept);
                }

                // A sheet that ends up with a frame gets Picture, and a sheet without one gets
                // Whole.
                Paint(node, corner, frame is null ? sheetDrawing.Whole : sheetDrawing.Picture, scale);

                foreach (var part in sheetDrawing.Parts)
                {
                    // Each part gets its own lines node at the sheet corner, with its layer chosen
                    // by the part kind.
                    var lines = Create<SchemeLinesNode>(net, corner * scale);
                    paint.Add(lines);
                    Paint(lines, corner, part.Picture, scale);
                    _template.PutPart(lines, part.Kind);
                }
            }

            foreach (var symbol in symbols)
            {
                var node = Create<SchemeSymbolNode>(net, symbol.Center * scale);
                paint.Add(node);
                // The tag is set before Paint because Paint saves the node.
                node.Tag = symbol.Tag;
                Paint(node, symbol.Center, symbol.Picture, scale);
                // Channel symbols take a part layer, and the rest take the layer of their sign
                // type.
                if (symbol.Channel is { } part)
                {
                    _template.PutPart(node, part);
                }
                else
                {
                    _template.PutSymbol(node, symbol.SignType);
                }
            }
        }
        catch
        {
            // On failure only the new objects are deleted; the old picture is untouched and the
            // exception is rethrown.
            Erase(paint);
            throw;
        }

        // The old picture is erased only after the whole new one exists.
        Erase(before);
        Erase(framesBefore.Select(each => each.Item1).Except(frames));
        // When no old picture existed, the view is widened to show the whole sheet.
        if (before.IsEmpty)
        {
            // Прежнего рисунка не было: лист рисуется впервые.
            _sheet.ShowAll();
        }

        return true;
    }

    /// <summary>
    /// Nodes with an empty key, such as copies that cleared their key, are not treated as symbols.
    /// </summary>
    private static IEnumerable<SchemeSymbolNode> Symbols(IEnumerable<IAcadObject> objects) =>
        objects.OfType<SchemeSymbolNode>().Where(node => node.Key.Length > 0);

    private static DrawnSymbol DrawnOf(SchemeSymbolNode node, double scale) =>
        new(node.Tag, node.ComplexPosition / scale);

    /// <summary>Прежняя рамка, на место которой встаёт новая: рамка с тем же углом, иначе первая из прежних.</summary>
    private static AcadBlockObject? Replaced(
        ImmutableArray<(AcadBlockObject Frame, Point3d Corner)> framesBefore,
        Point3d corner) => At(framesBefore, corner) ?? (framesBefore.IsEmpty ? null : framesBefore[0].Frame);

    /// <summary>
    /// Returns the first old frame whose corner lies within 0.5 picture units of the given corner,
    /// or null when none does.
    /// </summary>
    private static AcadBlockObject? At(
        ImmutableArray<(AcadBlockObject Frame, Point3d Corner)> framesBefore,
        Point3d corner)
    {
        foreach (var (frame, placed) in framesBefore)
        {
            if (placed.Equals(corner, CornerTolerance))
            {
                return frame;
            }
        }

        return null;
    }

    private static void Erase(IEnumerable<AcadNode> nodes)
    {
        foreach (var node in nodes)
        {
            node.Delete();
        }
    }

    /// <summary>Прежние рамки: блоки, чей центр совпадает с углом прежнего листа, по возрастанию X.</summary>
    private ImmutableArray<(AcadBlockObject Frame, Point3d Corner)> FramesOf(
        IAcadNet net,
        ImmutableArray<AcadComplex> before,
        double scale)
    {
        var corners = before.OfType<SchemeSheetNode>()
            .Select(node => node.ComplexPosition / scale)
            .ToImmutableArray();
        var found = new List<(AcadBlockObject Frame, Point3d Corner)>();
        // Blocks without a center are skipped, and the rest are kept only if their unscaled center
        // matches the corner of an old sheet node.
        foreach (var frame in Alive<AcadBlockObject>(net, 112))
        {
            if (frame.Center is not { } position)
            {
                continue;
            }

            // A center of (840, 0) at scale 2 gives the corner (420, 0), which matches an old
            // sheet node at 420 ± 0.5.
            var corner = position / scale;
            if (corners.Any(each => corner.Equals(each, CornerTolerance)))
            {
                found.Add((frame, corner));
            }
        }

        // Sorting by X makes the first entry the leftmost frame, which Replaced falls back to.
        return found.OrderBy(each => each.Corner.X).ToImmutableArray();
    }

    /// <summary>
    /// A null result from the factory becomes an exception, so callers always get a node.
    /// </summary>
    private T Create<T>(IAcadNet net, Point3d point) where T : AcadComplex =>
        _objectFactory.CreateComplexElement<T>(net, point) ??
        throw new InvalidOperationException(typeof(T).Name + " is not created");

    private void Paint(AcadComplex node, Point3d origin, SheetPicture picture, double scale)
    {
        foreach (var line in picture.Lines)
        {
            // Geometry is stored relative to the node origin, so a line from (110, 20) with origin
            // (100, 0) becomes (10, 20); ScaleView then enlarges it by the sheet scale.
            node.AddLineToComplex(line.Start - origin, line.End - origin);
        }

        foreach (var circle in picture.Circles)
        {
            node.AddCircleToComplex(circle.Center - origin, circle.Radius, Point3d.AxeZ);
        }

        foreach (var label in picture.Labels)
        {
            _template.Write(node, label, origin);
        }

        node.ScaleView(scale);
        node.SaveMe();
    }

    // Типы узлов рисунка листа: лист, линии связи, приборы.
    private static readonly ImmutableArray<int> Types = ImmutableArray.Create(
        7200,
        7202,
        7201);
}
