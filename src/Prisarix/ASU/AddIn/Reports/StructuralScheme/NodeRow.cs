namespace Prisarix.ASU.AddIn.Reports.StructuralScheme;

using Prisarix.ASU.AddIn.Reports.Sheets;
using static Prisarix.Common.Guard.ThrowIf;

/// <summary>
/// A node on a controller's own line: a short tap off the trunk, like a
/// bus, then the cables and the box holding its type and title.
/// </summary>
internal sealed class NodeRow : LinkRow
{
    private readonly Leaf _leaf;

    public NodeRow(NodeLink link, RowWidths widths)
    {
        Argument.IsNull(widths);

        // The kind lines come first, so they sit highest, above the cable lines.
        _leaf = new Leaf([.. widths.LinesOf(link.Kinds), .. widths.LinesOf(link.Cables)],
                         link.Title,
                         widths);
    }

    public override bool HangsOnTrunk => true;

    public override double Extent => _leaf.Extent;

    protected override double Over => _leaf.Over;

    public override void Draw(
        SheetCanvas canvas,
        double trunkX,
        double top,
        double textHeight)
    {
        Argument.IsNull(canvas);

        // The node's tap starts on the trunk itself, with no bus in between.
        _leaf.Draw(canvas, trunkX, TapOf(top), textHeight);
    }
}
