namespace Prisarix.OPS.Db.Interfaces;

/// <summary>
/// A device record whose device takes a block of train addresses instead of a single one; the
/// numbering gives it that many addresses in a row, skipping the forbidden ones.
/// </summary>
public interface IMultipleAddressDevice
{
    /// <summary>
    /// Number of train addresses the device takes.
    /// </summary>
    int UsedAddressCount { get; }
}
