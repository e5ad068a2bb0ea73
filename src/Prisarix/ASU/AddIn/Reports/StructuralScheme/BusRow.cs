namespace Prisarix.ASU.AddIn.Reports.StructuralScheme;

using Prisarix.ASU.AddIn.Reports.Sheets;
using static Prisarix.Common.Guard.ThrowIf;

/// <summary>
/// A bus line: a short tap off the trunk, then a run along the row.
/// The run belongs to the row itself, so the caption is part of the
/// bus, and the devices hang under it.
/// </summary>
internal sealed class BusRow : LinkRow
{
    private readonly LinkCaption _caption;

    public BusRow(BusLink bus, RowWidths widths)
    {
        Argument.IsNull(widths);

        // The port comes first, so its line sits lowest, right over the run; the cable lines stack
        // above it.
        _caption = new LinkCaption([bus.Port, .. widths.LinesOf(bus.Cable)], widths);
    }

    public double Tap => _caption.Tap;

    public override bool HangsOnTrunk => true;

    public override double Extent => Tap;

    public override bool NeedsFollower => true;

    protected override double Over => _caption.Over;

    public override void Draw(
        SheetCanvas canvas,
        double trunkX,
        double top,
        double textHeight)
    {
        Argument.IsNull(canvas);

        // The tap sits below the caption lines, so the caption fits between the tap and the row's
        // top.
        var y = TapOf(top);

        // The run's length is the caption's tap, so the devices' drops start at its far end.
        canvas.Line(trunkX, y, trunkX + Tap, y);
        _caption.Draw(canvas, trunkX, y, textHeight);
    }
}
