using Prisarix.OPS.Db.Enums;

namespace Prisarix.OPS.Db.Interfaces;

/// <summary>
/// A device record that tells how the device is addressed on its loop.
/// </summary>
public interface IAddressDevice
{
    /// <summary>
    /// Addressing of the device: not addressed, addressed, line input module and so on.
    /// </summary>
    OpsAddressAnnunciatorTypeEnum AddressType { get; }

    /// <summary>
    /// Number of train addresses the device takes on its loop.
    /// </summary>
    int UsedAddressCount { get; }
}
