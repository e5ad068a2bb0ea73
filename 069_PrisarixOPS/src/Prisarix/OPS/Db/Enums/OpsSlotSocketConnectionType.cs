namespace Prisarix.OPS.Db.Enums;

/// <summary>
/// How devices are connected to a slot socket (cable, radio and so on).
/// </summary>
public enum OpsSlotSocketConnectionType
{
    Cable,
    KS,
    Line,
    Radial,
    Radio,
    Star,
    Wireless,
    СоСтолбом
}
