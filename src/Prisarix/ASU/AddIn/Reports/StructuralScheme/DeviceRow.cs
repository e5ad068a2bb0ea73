namespace Prisarix.ASU.AddIn.Reports.StructuralScheme;

using Prisarix.ASU.AddIn.Reports.Sheets;
using static Prisarix.Common.Guard.ThrowIf;

/// <summary>
/// A device on a bus: a drop at the end of the bus's tap, then its own
/// tap and box. Its extent counts the bus's tap, so the rows after it
/// start further out.
/// </summary>
internal sealed class DeviceRow : LinkRow
{
    private readonly BusRow _bus;
    private readonly Leaf _leaf;

    public DeviceRow(BusDevice device,
                     BusRow bus,
                     RowWidths widths)
    {
        Argument.IsNull(bus);
        Argument.IsNull(widths);

        _bus = bus;
        _leaf = new Leaf([device.Address, .. widths.LinesOf(device.Cable)],
                         device.Title,
                         widths);
    }

    public override bool HangsOnTrunk => false;

    /// <summary>
    /// The bus's tap is counted in, so a device reaches past the end of its bus's run.
    /// </summary>
    public override double Extent => _bus.Tap + _leaf.Extent;

    public override LinkRow Header => _bus;

    protected override double Over => _leaf.Over;

    public override void Draw(
        SheetCanvas canvas,
        double trunkX,
        double top,
        double textHeight)
    {
        Argument.IsNull(canvas);

        // The drop starts where the bus's run ends, not at the trunk.
        var x = trunkX + _bus.Tap;
        var y = TapOf(top);

        // The drop spans the row's whole height, 12 plus the lines over the tap, to reach the bus
        // above.
        canvas.Line(x, y, x, y + 12 + Over);
        _leaf.Draw(canvas, x, y, textHeight);
    }
}
