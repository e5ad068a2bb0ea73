/*
 * Links a building floor contour to the fire protection zone entries, each with rooms, listed for
 * it.
 */
using System.Collections.Generic;
using Prisarix.Acad.BuildingModel;

namespace Prisarix.OPS.BuildingModels.FireProtectionZone;

public sealed record FloorEntry(IBuildingModelFloorContour Floor, IReadOnlyList<FireProtectionZoneNameEntry> FireProtectionZones);
