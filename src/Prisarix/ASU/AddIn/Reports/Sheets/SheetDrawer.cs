/*
 * Puts finished sheets into a CAD page. For each sheet it first tries to place a frame block,
 * carrying the stamp, at the sheet's scaled left edge. If that succeeds, the sheet's own drawn
 * frame is dropped so the frame is not drawn twice; otherwise the drawn frame lines and labels are
 * kept. Every coordinate, radius and text height is multiplied by the given scale.
 */
using System.Collections.Immutable;
using Prisarix.Acad;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.Net;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;

namespace Prisarix.ASU.AddIn.Reports.Sheets;

[Component]
public sealed class SheetDrawer : ISheetDrawer
{
    private const string Layer = "0";
    private const int LeftAligned = 0;

    private readonly ICwCadDrawManager _drawManager;
    private readonly IAcadNetFactory _netFactory;
    private readonly ISchemeFrames _frames;

    public SheetDrawer(ICwCadDrawManager drawManager, IAcadNetFactory netFactory, ISchemeFrames frames)
    {
        Guard.ThrowIf.Argument.IsNull(drawManager);
        Guard.ThrowIf.Argument.IsNull(netFactory);
        Guard.ThrowIf.Argument.IsNull(frames);
        _drawManager = drawManager;
        _netFactory = netFactory;
        _frames = frames;
    }

    public void Draw(IRpBlock page, ImmutableArray<SheetDrawing> sheets, string textStyle, double scale)
    {
        Guard.ThrowIf.Argument.IsNull(page);
        Guard.ThrowIf.Argument.IsNull(textStyle);

        // One net is shared by all the frame placements made in this call.
        var net = _netFactory.NewNet();
        foreach (var sheet in sheets)
        {
            var framed = TryPutFrame(net, sheet, scale);
            DrawSheet(page, framed ? sheet.WithoutFrame() : sheet, textStyle, scale);
        }
    }

    private void DrawSheet(IRpBlock page, SheetDrawing sheet, string textStyle, double scale)
    {
        foreach (var line in sheet.Lines)
        {
            page.MakeLine(line.Start * scale, line.End * scale, 0, 0);
        }

        foreach (var circle in sheet.Circles)
        {
            _drawManager.AddCircle(Layer, circle.Center * scale, circle.Radius * scale);
        }

        foreach (var label in sheet.Labels)
        {
            Write(page, label, textStyle, scale);
        }
    }

    private bool TryPutFrame(IAcadNet net, SheetDrawing sheet, double scale)
    {
        var frame = sheet.Frame;
        if (frame is null)
        {
            return false;
        }

        var put = _frames.Put(net, new Point3d(sheet.Left, 0, 0) * scale, frame.Stamp, null);
        // A null result from Put means no block was placed, so the drawn frame is used instead.
        return put is not null;
    }

    private void Write(IRpBlock page, SchemeLabel label, string textStyle, double scale)
    {
        // Vertical labels go to the draw manager with an upward direction and left alignment,
        // which ignores the label's Align and the text style.
        if (label.IsVertical)
        {
            _drawManager.AddText(Layer, label.Position * scale, new Point3d(0, 1, 0), label.Height * scale, LeftAligned,
                label.Text);
            return;
        }

        var text = page.MakeText(label.Position * scale, textStyle, label.Text);
        text?.SetAlign(label.Align);
        // If the page makes no text object, the label is skipped without an error.
        if (text is null)
        {
            return;
        }

        text.SetHeight(label.Height * scale);
    }
}
