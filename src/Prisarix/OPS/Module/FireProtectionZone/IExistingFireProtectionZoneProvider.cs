/*
 * Declares lookups over existing fire protection zones: the zone types, the zone names for one
 * type, and a zone's notification method.
 */
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.OPS.OpsContours;

namespace Prisarix.OPS.Module.FireProtectionZone;

public interface IExistingFireProtectionZoneProvider
{
    IEnumerable<string> GetZoneTypes();
    IEnumerable<string> GetZoneNamesByZoneType(string zoneType);
    /// <summary>
    /// excludeContour is nullable, so a call may pass no contour to exclude.
    /// </summary>
    bool TryGetWarningAndEvacuationSystem(IAcadObject? excludeContour, string zoneName,
        out FireAlarmNotificationMethod fireAlarmNotificationMethod);
}
