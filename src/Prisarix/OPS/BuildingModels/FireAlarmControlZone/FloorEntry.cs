/*
 * Holds one floor contour and the fire alarm control zones found on it.
 */
using System.Collections.Generic;
using Prisarix.Acad.BuildingModel;

namespace Prisarix.OPS.BuildingModels.FireAlarmControlZone;

public sealed record FloorEntry(
    IBuildingModelFloorContour Floor,
    IReadOnlyList<FireAlarmControlZoneEntry> FireAlarmControlZones);
