/*
 * Links a territory area contour to its fire protection zone entries, each carrying zone area
 * contours.
 */
using System.Collections.Generic;
using Prisarix.Acad.Ifaces.Contours;

namespace Prisarix.OPS.BuildingModels.FireProtectionZone;

public sealed record TerritoryEntry(IBimTerritoryAreaContour Territory, IReadOnlyList<FireProtectionZoneAreaEntry> FireProtectionZones);
