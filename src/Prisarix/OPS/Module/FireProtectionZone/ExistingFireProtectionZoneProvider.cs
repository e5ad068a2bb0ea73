using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.Net;
using Prisarix.OPS.OpsContours;
using Prisarix.Utils;

namespace Prisarix.OPS.Module.FireProtectionZone;

/// <summary>
/// The fire protection zones of the current drawing: the zone types a contour may take, the zone names
/// already given to contours of a type, and the notification method of an existing warning and evacuation
/// zone. The drawing's net is loaded anew on each call, so zones edited since the last call are seen.
/// </summary>
[Component]
public sealed class ExistingFireProtectionZoneProvider : IExistingFireProtectionZoneProvider
{
    private readonly IAcadNetFactory _netFactory;
    private readonly IFireProtectionZoneTypesProvider _zoneTypesProvider;

    public ExistingFireProtectionZoneProvider(IAcadNetFactory netFactory, IFireProtectionZoneTypesProvider zoneTypesProvider)
    {
        Guard.ThrowIf.Argument.IsNull(netFactory);
        Guard.ThrowIf.Argument.IsNull(zoneTypesProvider);

        _netFactory = netFactory;
        _zoneTypesProvider = zoneTypesProvider;
    }

    /// <summary>
    /// Every zone type a contour may take, whether or not a contour has one yet.
    /// </summary>
    public IEnumerable<string> GetZoneTypes() => _zoneTypesProvider.GetZoneTypes();

    /// <summary>
    /// The distinct non-empty names of the zones of <paramref name="zoneType"/> on the drawing's contours,
    /// in the order they are first met.
    /// </summary>
    public IEnumerable<string> GetZoneNamesByZoneType(string zoneType)
    {
        return LoadZoneExtensions()
            .SelectMany(e => e.FireZones)
            .Where(z => z.ZoneType == zoneType && !string.IsNullOrEmpty(z.ZoneName))
            .Select(z => z.ZoneName)
            .Distinct()
            .ToList();
    }

    /// <summary>
    /// Looks for another contour whose warning and evacuation zone is named <paramref name="zoneName"/> and
    /// has its notification method set; its method is the one the zone shares.
    /// </summary>
    public bool TryGetWarningAndEvacuationSystem(IAcadObject? excludeContour, string zoneName,
        out FireAlarmNotificationMethod fireAlarmNotificationMethod)
    {
        foreach (var extension in LoadZoneExtensions())
        {
            var contour = extension.ParentObject;
            if (excludeContour != null && contour != null && contour.AcId == excludeContour.AcId) continue;

            var warningZone = extension.FindWarningZone();
            if (warningZone is null || warningZone.ZoneName != zoneName) continue;
            if (extension.FireAlarmNotificationMethod == FireAlarmNotificationMethod.NotificationMethodNotSet) continue;

            fireAlarmNotificationMethod = extension.FireAlarmNotificationMethod;
            return true;
        }

        fireAlarmNotificationMethod = FireAlarmNotificationMethod.NotificationMethodNotSet;
        return false;
    }

    private IReadOnlyList<IOpsFireProtectionZoneExtension> LoadZoneExtensions()
    {
        var net = _netFactory.NewNet();
        net.Load();
        return net.GetNodes<IOpsFireProtectionZoneExtension>().ToList();
    }
}
