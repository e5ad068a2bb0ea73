namespace Prisarix.OPS.Db.Enums;

/// <summary>
/// Subsystem that a device type of a link belongs to.
/// </summary>
public enum OpsSystemType
{
    Command,
    DataTransfer,
    Fire,
    Infrastructure,
    Power,
    Security
}
