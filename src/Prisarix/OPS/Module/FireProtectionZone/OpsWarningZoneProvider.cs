/*
 * Reports a contour's warning zone, if it has one, as the zone name paired with the notification
 * method stored on the contour's fire protection zone extension.
 */
using Prisarix.OPS.OpsContours;
using System.Diagnostics.CodeAnalysis;
using Prisarix.Utils;
using Prisarix.Kit.Reflection;

namespace Prisarix.OPS.Module.FireProtectionZone;

[Component]
public sealed class OpsWarningZoneProvider : IOpsWarningZoneProvider
{
    public bool TryGetWarningZone(IExtensionableObject contour, [NotNullWhen(true)] out OpsWarningZoneInfo? warningZone)
    {
        Guard.ThrowIf.Argument.IsNull(contour);

        // Fails when the contour lacks the extension or FindWarningZone returns null; in both
        // cases the out value is null.
        if (contour.TryGetExtension<IOpsFireProtectionZoneExtension>(out var extension)
            && extension.FindWarningZone() is { } zone)
        {
            warningZone = new OpsWarningZoneInfo(
                zone.ZoneName, 
                extension.FireAlarmNotificationMethod);
            return true;
        }
 
        warningZone = null;
        return false;  
    }
}
