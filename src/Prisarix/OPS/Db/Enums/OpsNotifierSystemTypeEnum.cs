namespace Prisarix.OPS.Db.Enums;

/// <summary>
/// Alarm system that a notifier belongs to.
/// </summary>
public enum OpsNotifierSystemTypeEnum
{
    None,
    Fire,
    FireAlarm,
    FireSecurity,
    Security,

    // The fire alarm system under the name the fire detectors (OpsFireSensor) give: the loop and zone checks take a
    // device of the Fire system for a fire device, and a loop of detectors for a fire loop.
    ExternalFireAlarmSystem = Fire
}
