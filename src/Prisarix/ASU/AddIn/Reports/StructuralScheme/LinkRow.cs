namespace Prisarix.ASU.AddIn.Reports.StructuralScheme;

using Prisarix.ASU.AddIn.Reports.Sheets;

/// <summary>
/// A row of the trunk's taps: a node, or a device on a bus. It draws
/// against the trunk's line and pushes the rows after it out by its
/// extent.
/// </summary>
internal abstract class LinkRow
{
    /// <summary>
    /// Tells whether the tap comes straight off the trunk, not off a bus.
    /// </summary>
    public abstract bool HangsOnTrunk { get; }

    /// <summary>
    /// How far the row's own lines reach from the trunk's line, not
    /// counting the rows under it.
    /// </summary>
    public abstract double Extent { get; }

    /// <summary>
    /// How far the row's tap stands off the trunk's line, the rows'
    /// cables and boxes over it.
    /// </summary>
    public double Height => 12 + Over;

    /// <summary>
    /// The bus a device hangs off, or <c>null</c> for a row of its own.
    /// </summary>
    public virtual LinkRow Header => null;

    /// <summary>
    /// Tells whether the trunk has to pass behind the row's run, so a
    /// bus keeps its devices on one side.
    /// </summary>
    public virtual bool NeedsFollower => false;

    /// <summary>
    /// The height of the rows over the tap.
    /// </summary>
    protected virtual double Over => 0;

    public double TapOf(double top)
    {
        // The tap stands 4 under the top, below the lines over it; the rest of Height, 12 in all,
        // leaves room beneath.
        return top - Over - 4;
    }

    public abstract void Draw(
        SheetCanvas canvas,
        double trunkX,
        double top,
        double textHeight);
}
