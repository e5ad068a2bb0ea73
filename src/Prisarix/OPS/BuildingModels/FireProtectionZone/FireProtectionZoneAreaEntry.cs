/*
 * Pairs a fire protection zone with its zone area contours, forming one item in a territory's zone
 * list.
 */
using System.Collections.Generic;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.OPS.Module.FireProtectionZone;

namespace Prisarix.OPS.BuildingModels.FireProtectionZone;

public sealed record FireProtectionZoneAreaEntry(
    Module.FireProtectionZone.FireProtectionZone Zone,
    IReadOnlyList<IBimZoneAreaContour> AreaZones);
