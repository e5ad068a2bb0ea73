namespace Prisarix.ASU.AddIn.Reports.StructuralScheme;

using System;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.Acad;
using Prisarix.ASU.AddIn.Reports.Sheets;
using static Prisarix.Common.Guard.ThrowIf;

/// <summary>
/// A group of short lines over the run of a tap, put out from the
/// tap's end towards its foot: the foot is where the lines start.
/// </summary>
internal sealed class LinkCaption
{
    private readonly ImmutableArray<string> _lines;

    public LinkCaption(ImmutableArray<string> lines, RowWidths widths)
    {
        Argument.IsNull(widths);

        _lines = lines;
        // An empty caption still gets a tap of 8; otherwise the widest line sets it.
        Tap = lines.Select(widths.TapFor).DefaultIfEmpty(8).Max();
    }

    public double Tap { get; }

    /// <summary>
    /// Each line past the first adds 6; one line or none adds nothing, e.g. three lines give 12.
    /// </summary>
    public double Over => Math.Max(_lines.Length - 1, 0) * 6;

    public void Draw(SheetCanvas canvas,
                     double fromX,
                     double tapY,
                     double textHeight)
    {
        Argument.IsNull(canvas);

        for (var i = 0; i < _lines.Length; i++)
        {
            // The first line is drawn highest: with three lines, line 0 sits at tapY + 13 and line
            // 2 at tapY + 1.
            canvas.Label(fromX + 2,
                         tapY + 1 + ((_lines.Length - 1 - i) * 6),
                         _lines[i],
                         textHeight,
                         RpAlign.Left);
        }
    }
}
