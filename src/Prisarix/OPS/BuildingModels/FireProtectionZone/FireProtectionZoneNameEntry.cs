/*
 * Pairs a fire protection zone with its room contours, forming one item in a floor's zone list.
 */
using System.Collections.Generic;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.OPS.Module.FireProtectionZone;

namespace Prisarix.OPS.BuildingModels.FireProtectionZone;

public sealed record FireProtectionZoneNameEntry(
    Module.FireProtectionZone.FireProtectionZone Zone,
    IReadOnlyList<IRoomContour> Rooms);
