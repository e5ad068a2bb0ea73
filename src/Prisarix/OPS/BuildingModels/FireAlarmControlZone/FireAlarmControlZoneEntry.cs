/*
 * Pairs a fire alarm control zone name with its assigned rooms.
 */
using System.Collections.Generic;
using Prisarix.CAE.RoomsAndFloors;

namespace Prisarix.OPS.BuildingModels.FireAlarmControlZone;

public sealed record FireAlarmControlZoneEntry(
    string Zone,
    IReadOnlyList<IRoomContour> Rooms);
