/*
 * Builds a tree of report area nodes (territories, zones, buildings, floors) from the contours in
 * a drawing net. BuildFull first adds roots from the area hierarchy: territories, then standalone
 * zones, then standalone buildings. It then adds buildings known only through floor contours
 * grouped by BuildingIndex. BuildByBuildingAndFloor does only this second pass. A shared
 * BuildContext maps each contour to its node, with rooms mapped to their floor's node. It also
 * maps building ids to nodes, so a building met twice in the hierarchy gets one node. The result
 * holds the roots, that contour map and a separate node for unattached items.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.CAE.Module.BuildingModel.TerritoryServices;
using Prisarix.CAE.Localization;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.Platform.Localization;
using Prisarix.Acad.Ifaces.Contours;

namespace Prisarix.CAE.Report.AreaDocuments;

public static class ReportAreaTreeBuilder
{
    /// <summary>
    /// Order matters: the hierarchy pass registers its floors so the index pass skips them, and it
    /// registers zone and territory nodes that index-built buildings can be attached under.
    /// </summary>
    public static ReportAreaTree<TRecord> BuildFull<TRecord>(IAcadNet net,
        string? unattachedName = null)
    {
        Guard.ThrowIf.Argument.IsNull(net);

        var context = NewContext<TRecord>();
        var roots = new List<ReportAreaNode<TRecord>>();
        AppendHierarchyRoots(net, roots, context);
        AppendBuildingsByIndex(net, roots, context);

        return CreateTree<TRecord>(roots, context, unattachedName);
    }

    /// <summary>
    /// Skips the area hierarchy, so no territory or zone nodes are registered and buildings are
    /// formed only by grouping floors on BuildingIndex.
    /// </summary>
    public static ReportAreaTree<TRecord> BuildByBuildingAndFloor<TRecord>(IAcadNet net,
        string? unattachedName = null)
    {
        Guard.ThrowIf.Argument.IsNull(net);

        var context = NewContext<TRecord>();
        var roots = new List<ReportAreaNode<TRecord>>();
        AppendBuildingsByIndex(net, roots, context);

        return CreateTree<TRecord>(roots, context, unattachedName);
    }

    private static void AppendHierarchyRoots<TRecord>(IAcadNet net, ICollection<ReportAreaNode<TRecord>> roots,
        BuildContext<TRecord> context)
    {
        var hierarchy = new AreaHierarchyBuilder(net).Build();

        foreach (var territoryEntry in hierarchy.TerritoryEntries)
        {
            roots.Add(BuildTerritoryNode(territoryEntry, context));
        }

        foreach (var zoneEntry in hierarchy.StandaloneZoneEntries)
        {
            roots.Add(BuildZoneNode(zoneEntry, context));
        }

        foreach (var buildingEntry in hierarchy.StandaloneBuildings)
        {
            // Null means a node for this building id already exists, so nothing is added again.
            var node = BuildBuildingNode(buildingEntry, context);
            if (node != null)
            {
                roots.Add(node);
            }
        }
    }

    private static void AppendBuildingsByIndex<TRecord>(IAcadNet net, ICollection<ReportAreaNode<TRecord>> roots,
        BuildContext<TRecord> context)
    {
        // Keyed by (BuildingIndex, RoomFloor). A missing key yields an empty sequence, so a floor
        // without rooms still gets a node.
        var roomsByFloor = net.GetNodes<IRoomContour>()
            .ToLookup(room => (room.BuildingIndex, room.RoomFloor));

        // Floors already registered are skipped, and the rest are grouped by building index in
        // ascending order. For floors (2,1), (1,3), (1,1), this gives building 1 with floors 1 and
        // 3, then building 2 with floor 1. These building nodes carry no contour.
        foreach (var floorGroup in net.GetNodes<IBuildingModelFloorContour>()
                     .Where(floor => !context.NodesByContour.ContainsKey(floor))
                     .GroupBy(floor => floor.BuildingIndex)
                     .OrderBy(group => group.Key))
        {
            var buildingNode = new ReportAreaNode<TRecord>
            {
                Name = Format(CaeProjectLocalizationDictionary.Здание_0_, floorGroup.Key),
            };
            ReportAreaNode<TRecord>? containerNode = null;

            foreach (var floor in floorGroup.OrderBy(entry => entry.RoomFloor))
            {
                var rooms = roomsByFloor[(floor.BuildingIndex, floor.RoomFloor)];
                buildingNode.AddChildNode(BuildFloorNode(floor, rooms, context));
                // `??=` keeps the first floor that yields a container. Later floors are not
                // checked, so a building whose floors lie in different zones goes under the first
                // one found.
                containerNode ??= ResolveContainerNode(floor.AreaContours,
                    context.NodesByContour);
            }

            // The building goes under a zone or territory node when one was found; otherwise it
            // becomes a root.
            if (containerNode != null)
            {
                containerNode.AddChildNode(buildingNode);
                continue;
            }

            roots.Add(buildingNode);
        }
    }

    private static ReportAreaNode<TRecord> BuildTerritoryNode<TRecord>(
        TerritoryEntry territoryEntry, BuildContext<TRecord> context)
    {
        var territoryNode = new ReportAreaNode<TRecord>
        {
            Contour = territoryEntry.Territory,
            Name = Format(CaeProjectLocalizationDictionary.Территория_0_,
                territoryEntry.Territory.Id),
        };

        // Registering the territory lets ResolveContainerNode find it when index-built buildings
        // are placed.
        context.NodesByContour[territoryEntry.Territory] = territoryNode;
        AppendZoneNodes(territoryEntry.ZoneEntries, territoryNode, context);
        AppendBuildingNodes(territoryEntry.Buildings, territoryNode, context);

        return territoryNode;
    }

    private static void AppendZoneNodes<TRecord>(IReadOnlyList<ZoneEntry> zoneEntries,
        ReportAreaNode<TRecord> parent, BuildContext<TRecord> context)
    {
        foreach (var zoneEntry in zoneEntries)
        {
            parent.AddChildNode(BuildZoneNode(zoneEntry, context));
        }
    }

    private static ReportAreaNode<TRecord> BuildZoneNode<TRecord>(ZoneEntry zoneEntry,
        BuildContext<TRecord> context)
    {
        var zoneNode = new ReportAreaNode<TRecord>
        {
            Contour = zoneEntry.Zone,
            Name = Format(CaeProjectLocalizationDictionary.Зона_0_, zoneEntry.Zone.Id),
        };

        context.NodesByContour[zoneEntry.Zone] = zoneNode;
        // Zones nest recursively: sub-zones come first as children, then the zone's buildings.
        AppendZoneNodes(zoneEntry.ZoneEntries, zoneNode, context);
        AppendBuildingNodes(zoneEntry.Buildings, zoneNode, context);

        return zoneNode;
    }

    private static void AppendBuildingNodes<TRecord>(IReadOnlyList<BuildingEntry> buildingEntries,
        ReportAreaNode<TRecord> parent, BuildContext<TRecord> context)
    {
        foreach (var buildingEntry in buildingEntries)
        {
            var node = BuildBuildingNode(buildingEntry, context);
            if (node != null)
            {
                parent.AddChildNode(node);
            }
        }
    }

    private static ReportAreaNode<TRecord>? BuildBuildingNode<TRecord>(BuildingEntry buildingEntry,
        BuildContext<TRecord> context)
    {
        // A building id already built keeps its single node under its first parent. This contour
        // is mapped to that node, and null tells the caller not to add a second copy.
        if (context.BuildingNodesById.TryGetValue(buildingEntry.Building.Id, out var buildingNode))
        {
            context.NodesByContour[buildingEntry.Building] = buildingNode;
            return null;
        }

        buildingNode = new ReportAreaNode<TRecord>
        {
            Contour = buildingEntry.Building,
            Name = Format(CaeProjectLocalizationDictionary.Здание_0_, buildingEntry.Building.Id),
        };

        context.NodesByContour[buildingEntry.Building] = buildingNode;
        context.BuildingNodesById[buildingEntry.Building.Id] = buildingNode;

        // Floors are ordered by RoomFloor, so floor children appear in ascending floor number.
        foreach (var floorEntry in buildingEntry.Floors.OrderBy(entry => entry.Floor.RoomFloor))
        {
            buildingNode.AddChildNode(BuildFloorNode(floorEntry.Floor, floorEntry.Rooms, context));
        }

        return buildingNode;
    }

    private static ReportAreaNode<TRecord> BuildFloorNode<TRecord>(IBuildingModelFloorContour floor,
        IEnumerable<IRoomContour> rooms, BuildContext<TRecord> context)
    {
        var floorNode = new ReportAreaNode<TRecord>
        {
            Contour = floor,
            Name = Format(CaeProjectLocalizationDictionary.Этаж_0_, floor.RoomFloor),
        };

        context.NodesByContour[floor] = floorNode;

        foreach (var room in rooms)
        {
            // Rooms get no node of their own. Looking up a room contour returns its floor node.
            context.NodesByContour[room] = floorNode;
        }

        return floorNode;
    }

    /// <summary>
    /// Returns the first registered zone's node at once. Otherwise it returns the last registered
    /// territory's node, or null if none match. For [territory T, zone Z] it gives Z's node; for
    /// [territory T] alone it gives T's node.
    /// </summary>
    private static ReportAreaNode<TRecord>? ResolveContainerNode<TRecord>(
        IEnumerable<IAreaContour> areaContours,
        IReadOnlyDictionary<IAreaContour, ReportAreaNode<TRecord>> nodesByContour)
    {
        ReportAreaNode<TRecord>? territoryNode = null;

        foreach (var areaContour in areaContours)
        {
            if (!nodesByContour.TryGetValue(areaContour, out var node))
            {
                continue;
            }

            if (areaContour is IBimZoneAreaContour)
            {
                return node;
            }

            if (areaContour is IBimTerritoryAreaContour)
            {
                territoryNode = node;
            }
        }

        return territoryNode;
    }

    /// <summary>
    /// A fresh pair of dictionaries per build, so separate calls share no state.
    /// </summary>
    private static BuildContext<TRecord> NewContext<TRecord>() =>
        new(new Dictionary<IAreaContour, ReportAreaNode<TRecord>>(),
            new Dictionary<int, ReportAreaNode<TRecord>>());

    private static ReportAreaTree<TRecord> CreateTree<TRecord>(
        IReadOnlyList<ReportAreaNode<TRecord>> roots, BuildContext<TRecord> context,
        string? unattachedName)
    {
        // The unattached node is kept in neither the roots nor the contour map. Its name falls
        // back to the localized default when unattachedName is null or empty.
        var unattachedNode = new ReportAreaNode<TRecord>
        {
            Name = string.IsNullOrEmpty(unattachedName)
                ? LocalizationManagerExtension.GetLocalizedString(CaeProjectLocalizationDictionary.ВнеКонтуров)
                : unattachedName,
        };

        return new ReportAreaTree<TRecord>(roots, context.NodesByContour, unattachedNode);
    }

    /// <summary>
    /// Fills the localized template's placeholder with the argument, such as a contour id or floor
    /// number.
    /// </summary>
    private static string Format(CaeProjectLocalizationDictionary text, object argument) =>
        string.Format(LocalizationManagerExtension.GetLocalizedString(text), argument);

    /// <summary>
    /// Mutable state shared by every step of one build: nodes by contour, and building nodes by
    /// building id.
    /// </summary>
    private sealed record BuildContext<TRecord>(
        Dictionary<IAreaContour, ReportAreaNode<TRecord>> NodesByContour,
        Dictionary<int, ReportAreaNode<TRecord>> BuildingNodesById);
}
