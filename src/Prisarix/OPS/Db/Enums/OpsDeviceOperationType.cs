namespace Prisarix.OPS.Db.Enums;

/// <summary>
/// How an executive device works: driven by the system's supply (active) or by its own mechanics
/// (passive, e.g. a spring door closer that draws no current).
/// </summary>
public enum OpsDeviceOperationType
{
    Active,
    Passive
}
