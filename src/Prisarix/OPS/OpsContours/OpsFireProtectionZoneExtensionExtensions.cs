/*
 * Finds the first fire protection zone of the warning-and-evacuation type on an extension,
 * returning null when none matches, including when FireZones is empty.
 */
using Prisarix.OPS.Module.FireProtectionZone;

namespace Prisarix.OPS.OpsContours;

public static class OpsFireProtectionZoneExtensionExtensions
{
    public static FireProtectionZone? FindWarningZone(this IOpsFireProtectionZoneExtension extension)
    {
        Guard.ThrowIf.Argument.IsNull(extension);

        foreach (var zone in extension.FireZones)
        {
            if (zone.ZoneType == FireProtectionZoneTypesProvider.WarningAndEvacuationSystem)
            {
                return zone;
            }
        }

        return null;
    }
}
