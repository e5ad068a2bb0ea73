/*
 * Base for checks run over fire zones. It keeps the OpsNetFireZones passed to the constructor,
 * which rejects null. Check visits every floor and, for each floor, calls CheckZone on all main,
 * ceiling and floor zones, in that order. Derived classes only implement CheckZone for one zone.
 */
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.CAE.ChecksLib;
using Prisarix.OPS.Module.PointSensorZones.ZoneBuilder;

namespace Prisarix.OPS.CheckModule.FireCheck;

/// <summary>
/// Базовый класс по проверкам, касающимся зон ОПС.
/// </summary>
internal abstract class OpsFireZoneBaseCheck : CaeBaseCheck
{
    /// <summary>
    /// Private and read only by Check, so derived checks reach zones only through the CheckZone
    /// argument.
    /// </summary>
    private readonly OpsNetFireZones _netFireZones;

    protected abstract void CheckZone(FloorFireZone floorFireZone);

    protected OpsFireZoneBaseCheck(IAcadNet net, OpsNetFireZones netFireZones)
        : base(net)
    {
        Guard.ThrowIf.Argument.IsNull(netFireZones, nameof(netFireZones));

        this._netFireZones = netFireZones;
    }

    protected override void Check()
    {
        foreach (var floorsZone in this._netFireZones.FloorsZones)
        {
            // Only the dictionary values are passed, so the zone keys play no part in any check.
            this.CheckZones(floorsZone.MainZones.Values);
            this.CheckZones(floorsZone.CeilZones.Values);
            this.CheckZones(floorsZone.FloorZones.Values);
        }
    }

    private void CheckZones(IEnumerable<FloorFireZone> zones)
    {
        foreach (var zone in zones)
        {
            this.CheckZone(zone);
        }
    }
}
