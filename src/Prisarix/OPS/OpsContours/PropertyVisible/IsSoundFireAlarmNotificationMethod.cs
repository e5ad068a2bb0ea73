/*
 * Shows a property only when the notification method is SoundAlarm and a warning zone is found.
 * Because the method is checked first, FindWarningZone is skipped for other methods.
 */
namespace Prisarix.OPS.OpsContours.PropertyVisible;

using Kit.Reflection;

/// <summary>
/// Звуковой способ оповещения о пожаре
/// </summary>
public sealed class IsSoundFireAlarmNotificationMethod : IFilterPropertyProvider
{
    private readonly IOpsFireProtectionZoneExtension _extension;

    public IsSoundFireAlarmNotificationMethod(IOpsFireProtectionZoneExtension extension)
    {
        Guard.ThrowIf.Argument.IsNull(extension);

        _extension = extension;
    }

    public bool Visible
        => _extension.FireAlarmNotificationMethod == FireAlarmNotificationMethod.SoundAlarm
           && _extension.FindWarningZone() is not null;
}
