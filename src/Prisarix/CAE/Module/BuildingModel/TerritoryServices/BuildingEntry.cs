/*
 * Pairs a building area contour with the floor entries matched to it by building index.
 */
using System.Collections.Generic;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.CAE.RoomsAndFloors;

namespace Prisarix.CAE.Module.BuildingModel.TerritoryServices;

public sealed record BuildingEntry(
    IBimBuildingAreaContour Building,
    IReadOnlyList<FloorEntry> Floors);
