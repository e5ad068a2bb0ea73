namespace Prisarix.ASU.AddIn.Reports.StructuralScheme;

using System.Collections.Immutable;
using Prisarix.Acad;
using Prisarix.ASU.AddIn.Reports.Sheets;
using static Prisarix.Common.Guard.ThrowIf;

/// <summary>
/// A device or a node at the end of a tap: the rows with its cable,
/// then a short tap on the level of its own text and the box holding
/// its title.
/// </summary>
internal sealed class Leaf
{
    private readonly LinkCaption _caption;
    private readonly string _text;
    private readonly double _width;

    public Leaf(ImmutableArray<string> caption,
                string text,
                RowWidths widths)
    {
        Argument.IsNull(text);
        Argument.IsNull(widths);

        _caption = new LinkCaption(caption, widths);
        _text = text;
        _width = widths.BoxFor(text);
    }

    /// <summary>
    /// The caption's tap sets where the box starts, so the longest caption line fits before it.
    /// </summary>
    public double Extent => _caption.Tap + _width;

    public double Over => _caption.Over;

    public void Draw(SheetCanvas canvas,
                     double fromX,
                     double tapY,
                     double textHeight)
    {
        Argument.IsNull(canvas);

        var x = fromX + _caption.Tap;

        canvas.Line(fromX, tapY, x, tapY);

        _caption.Draw(canvas, fromX, tapY, textHeight);

        // The box is 8 high, centred on the tap, and the title starts 2 in from its left edge.
        canvas.Rectangle(x, tapY - 4, x + _width, tapY + 4);
        canvas.Label(x + 2, tapY, _text, textHeight, RpAlign.MiddleLeft);
    }
}
