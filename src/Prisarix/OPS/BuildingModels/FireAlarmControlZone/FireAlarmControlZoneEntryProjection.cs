/*
 * Build result: per-building floor zones, plus zones of rooms with no floor.
 */
using System.Collections.Generic;

namespace Prisarix.OPS.BuildingModels.FireAlarmControlZone;

public sealed record FireAlarmControlZoneEntryProjection(
    IReadOnlyList<BuildingEntry> Buildings,
    IReadOnlyList<FireAlarmControlZoneEntry> UndefinedRooms);
