using Prisarix.ObjectLib.ASU.Db.Project;

namespace Prisarix.ASU.Core.ProjectModel.Links;

/// <summary>
/// A persisted device link with its two ends.
/// </summary>
public sealed class NetworkLink
{
    internal NetworkLink(DbAsuDeviceLink row)
    {
        Guard.ThrowIf.Argument.IsNull(row);

        Row = row;
        // Both ends are read once from the row and never follow later edits to it.
        First = LinkEnd.FirstOf(row);
        Second = LinkEnd.SecondOf(row);
    }

    public DbAsuDeviceLink Row { get; }

    public LinkEnd First { get; }

    public LinkEnd Second { get; }

    /// <summary>
    /// The end at the given device; the second end when the first is not at it.
    /// </summary>
    public LinkEnd EndAt(NetworkKey device) => First.Device == device ? First : Second;

    /// <summary>
    /// The end opposite the given device; the first end when the first is not at it.
    /// </summary>
    public LinkEnd OtherThan(NetworkKey device) => First.Device == device ? Second : First;
}
