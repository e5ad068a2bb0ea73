namespace Prisarix.OPS.Db.Enums;

/// <summary>
/// Alarm system that a notifier belongs to.
/// </summary>
public enum OpsNotifierSystemTypeEnum
{
    None,
    ExternalFireAlarmSystem,
    Fire,
    FireAlarm,
    FireSecurity,
    Security
}
