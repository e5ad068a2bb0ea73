/*
 * Answers which contours, and which room contours among them, belong to a fire zone given by its
 * type and name. The constructor scans all contours with a fire protection zone extension once and
 * groups them by that pair. Later lookups only read this index, so zone changes made afterwards
 * are not seen until a new instance is built.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.OPS.OpsContours;
using Prisarix.Extensions;
using Prisarix.Acad;

namespace Prisarix.OPS.Module.FireProtectionZone;

public sealed class OpsRoomNamesByFireZoneHelper
{
    private readonly IAcadNet _net;
    
    /// <summary>
    /// A contour with several zones is listed under each of their keys; keys match by value of both
    /// strings, ordinally and case-sensitively.
    /// </summary>
    private readonly Dictionary<ZoneCacheKey, List<IAcadObject>> _cachedContoursByFireZone = new();
    
    public OpsRoomNamesByFireZoneHelper(IAcadNet net)
    {
        ArgumentNullException.ThrowIfNull(net);

        _net = net;
        
        PrepareCache();
    }

    private void PrepareCache()
    {
        foreach (var fireZoneExtension in _net.GetNodes<IOpsFireProtectionZoneExtension>())
        {
            var contour = fireZoneExtension.ParentObject;
            if (contour is null) continue;

            foreach (var zone in fireZoneExtension.FireZones)
            {
                var zoneType = zone.ZoneType;
                var zoneName = zone.ZoneName;

                var key = new ZoneCacheKey(zoneType, zoneName);
                _cachedContoursByFireZone.GetOrAdd(key, () => new List<IAcadObject>()).Add(contour);
            }
        }
    }
    
    public IReadOnlyList<string> GetRoomNamesByFireZone(string? fireZoneType, string fireZoneName)
    {
        Guard.ThrowIf.Argument.IsNull(fireZoneName);

        return GetRoomsByFireZone(fireZoneType, fireZoneName).Select(r => r.RoomName).ToList();
    }

    public IReadOnlyList<IRoomContour> GetRoomsByFireZone(string? fireZoneType, string fireZoneName)
    {
        Guard.ThrowIf.Argument.IsNull(fireZoneName);
        
        // Contours that are not IRoomContour are dropped, so the result can be shorter than the
        // contour list, or empty.
        return GetContoursByFireZone(fireZoneType, fireZoneName).OfType<IRoomContour>().ToList();
    }

    public IReadOnlyList<IAcadObject> GetContoursByFireZone(string? fireZoneType, string fireZoneName)
    {
        Guard.ThrowIf.Argument.IsNull(fireZoneName);
        
        // A null type only matches zones whose stored type is also null; it is not a wildcard.
        var key = new ZoneCacheKey(fireZoneType, fireZoneName);

        if (_cachedContoursByFireZone.TryGetValue(key, out var contours))
        {
            // The cached list itself is returned, not a copy.
            return contours;
        }

        return Array.Empty<IAcadObject>();
    }
    
    private sealed record ZoneCacheKey(string? ZoneType, string ZoneName);
}
