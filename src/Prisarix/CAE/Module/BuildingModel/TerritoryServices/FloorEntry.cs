/*
 * Pairs a floor contour with the rooms matched to it by building index and floor.
 */
using System.Collections.Generic;
using Prisarix.Acad.BuildingModel;
using Prisarix.CAE.RoomsAndFloors;

namespace Prisarix.CAE.Module.BuildingModel.TerritoryServices;

public sealed record FloorEntry(
    IBuildingModelFloorContour Floor,
    IReadOnlyList<IRoomContour> Rooms);
