/*
 * Read-only record of one zone: its contours, its zone and territory names, and the fire
 * protection zones found on those contours.
 */
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Prisarix.OPS.Module.FireProtectionZone;

public sealed record OpsZoneArea(
    ConstantList<IBimZoneAreaContour> Contours,
    string ZoneName,
    string TerritoryName,
    ConstantList<OpsZoneFireProtectionZone> FireZones);
