/*
 * Holds a building's index with its floors, each listing fire protection zones and rooms.
 */
using System.Collections.Generic;

namespace Prisarix.OPS.BuildingModels.FireProtectionZone;

public sealed record BuildingEntry(int BuildingIndex, IReadOnlyList<FloorEntry> Floors);
