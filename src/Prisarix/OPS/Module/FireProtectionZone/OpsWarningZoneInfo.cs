using Prisarix.OPS.OpsContours;

namespace Prisarix.OPS.Module.FireProtectionZone;

/// <summary>
/// Информация об СОУЭ
/// </summary>
/// <param name="ZoneName">Номер СОУЭ</param>
/// <param name="NotificationMethod">Способ оповещения</param>
public sealed record OpsWarningZoneInfo(
    string ZoneName, 
    FireAlarmNotificationMethod NotificationMethod);
