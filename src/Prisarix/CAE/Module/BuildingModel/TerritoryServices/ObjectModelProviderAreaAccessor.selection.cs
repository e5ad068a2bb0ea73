/*
 * Records describe an area hierarchy: territories at the top, zones that can hold further zones to
 * any depth, and the zones and buildings that stand outside any territory.
 */
using System.Collections.Generic;
using Prisarix.Acad.Ifaces.Contours;

namespace Prisarix.CAE.Module.BuildingModel.TerritoryServices;

public sealed record AreaHierarchyModel(
    IReadOnlyList<TerritoryEntry> TerritoryEntries,
    IReadOnlyList<ZoneEntry> StandaloneZoneEntries,
    IReadOnlyList<BuildingEntry> StandaloneBuildings);

public sealed record TerritoryEntry(
    IBimTerritoryAreaContour Territory,
    IReadOnlyList<ZoneEntry> ZoneEntries,
    IReadOnlyList<BuildingEntry> Buildings);

public sealed record ZoneEntry(
    IBimZoneAreaContour Zone,
    IReadOnlyList<ZoneEntry> ZoneEntries,
    IReadOnlyList<BuildingEntry> Buildings);
