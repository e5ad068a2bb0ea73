/*
 * Groups the floors of one building under its numeric index.
 */
using System.Collections.Generic;

namespace Prisarix.OPS.BuildingModels.FireAlarmControlZone;

public sealed record BuildingEntry(
    int BuildingIndex,
    IReadOnlyList<FloorEntry> Floors);
