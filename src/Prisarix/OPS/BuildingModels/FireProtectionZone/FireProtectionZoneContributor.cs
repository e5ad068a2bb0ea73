/*
 * Builds the fire protection zone section of the object model tree from the drawing net and keeps
 * it in step with edits. BuildSection stores the net and the wizard coordinator, creates the root
 * node and calls Populate. Populate asks FireProtectionZoneModelBuilder for a projection and walks
 * it type by type: buildings with their floors, zones and rooms, then territories with zone groups
 * and area zones, then zones outside territories, and last the zones that have no placement.
 * Floor, territory, zone, area zone and room nodes are each registered with the coordinator
 * together with a static classificator that maps a changed property name to the kinds of refresh
 * needed. Rebuild clears the tree and the registrations and repeats the walk, so BuildSection must
 * run first.
 */
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.CAE.Module.BuildingModel.BuildingModelWizardPlugins;
using Prisarix.CAE.Module.BuildingModel.GUI;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.OPS.BuildingModels.FireProtectionZone.ViewModels;
using Prisarix.OPS.BuildingModels.SharedViewModels;
using Prisarix.Studio.Tree;
using Prisarix.Utils;

namespace Prisarix.OPS.BuildingModels.FireProtectionZone;

[Component]
public sealed class FireProtectionZoneContributor : IObjectModelTreeContributor
{
    /// <summary>
    /// Net, root and coordinator stay null until BuildSection sets them. The Populate helpers
    /// dereference them with the null-forgiving operator and rely on that call having happened.
    /// </summary>
    private IAcadNet? _net;
    private IItemComposite? _root;
    private ModelWizardCoordinator? _modelWizardCoordinator;

    /// <inheritdoc />
    public int Order => 0;

    /// <inheritdoc />
    public IItem BuildSection(IAcadNet net, ModelWizardCoordinator modelWizardCoordinator)
    {
        Guard.ThrowIf.Argument.IsNull(net);
        Guard.ThrowIf.Argument.IsNull(modelWizardCoordinator);

        _net = net;
        _modelWizardCoordinator = modelWizardCoordinator;
        _root = new FireProtectionZonesViewModel();

        Populate();

        return _root;
    }

    /// <inheritdoc />
    public void Rebuild()
    {
        // Rebuild is only valid after BuildSection. Before it these fields are null and the guards
        // reject the call.
        Guard.ThrowIf.Argument.IsNull(_net);
        Guard.ThrowIf.Argument.IsNull(_root);
        Guard.ThrowIf.Argument.IsNull(_modelWizardCoordinator);

        // Old children are removed and Unregister is passed this contributor before Populate
        // registers the new nodes. Every registration below uses this contributor as its owner
        // argument.
        _root.Children.Clear();
        _modelWizardCoordinator.Unregister(this);

        Populate();
    }

    private void Populate()
    {
        // One type node is created for each projected zone type, in the order the builder returns
        // them.
        var fireProtectionZoneProjection = FireProtectionZoneModelBuilder.Build(_net!);

        foreach (var typeEntry in fireProtectionZoneProjection.FireProtectionZoneTypes)
            PopulateType(typeEntry);
    }

    private void PopulateType(FireProtectionZoneTypeEntry typeEntry)
    {
        var typeVm = new FireProtectionZoneTypeViewModel(typeEntry.ZoneType);

        _root!.Children.Add(typeVm);

        // Children keep a fixed order: building nodes, then territory nodes, then zones outside
        // territories. The extra node for undefined zones is added last, and only when there are
        // any.
        foreach (var building in typeEntry.Buildings)
            PopulateBuilding(typeVm, building);

        foreach (var territory in typeEntry.Territories)
            PopulateTerritory(typeVm, territory);

        foreach (var zone in typeEntry.ZonesOutsideTerritories)
            PopulateAreaZoneGroup(typeVm, zone);

        if (typeEntry.UndefinedZones.Count > 0)
            PopulateUndefinedZones(typeVm, typeEntry.UndefinedZones);
    }

    private void PopulateTerritory(IItemComposite typeVm, TerritoryEntry territoryEntry)
    {
        var territoryVm = new TerritoryViewModel(territoryEntry.Territory);

        typeVm.Children.Add(territoryVm);

        // Territories use the area contour classificator. Renaming one refreshes both trees, and a
        // FireZones change rebuilds this section.
        _modelWizardCoordinator!.RegisterPropertyObserve(
            territoryEntry.Territory,
            territoryVm,
            this,
            AreaContourChangeClassificator);

        foreach (var zoneEntry in territoryEntry.FireProtectionZones)
            PopulateAreaZoneGroup(territoryVm, zoneEntry);
    }

    private void PopulateAreaZoneGroup(IItemComposite parent, FireProtectionZoneAreaEntry areaEntry)
    {
        // The property view item combines the zone with its area contours. The coordinator
        // observes this item, not the raw zone, so a ZoneName change on it triggers a rebuild.
        var fpzViewItem = new FireProtectionZonePropertyViewItem(areaEntry.Zone, areaEntry.AreaZones);
        var zone = new FireProtectionZoneViewModel(fpzViewItem);

        _modelWizardCoordinator!.RegisterPropertyObserve(
            fpzViewItem,
            zone,
            this,
            FireProtectionZoneNameChangeClassificator);

        parent.Children.Add(zone);

        foreach (var areaZone in areaEntry.AreaZones)
            PopulateAreaZone(zone, areaZone);
    }

    private void PopulateAreaZone(IItemComposite zoneVm, IBimZoneAreaContour areaZone)
    {
        var areaVm = new ZoneViewModel(areaZone);

        zoneVm.Children.Add(areaVm);

        _modelWizardCoordinator!.RegisterPropertyObserve(
            areaZone,
            areaVm,
            this,
            AreaContourChangeClassificator);
    }

    private void PopulateBuilding(IItemComposite typeVm, BuildingEntry building)
    {
        // Building nodes are created from the index alone and are not registered with the
        // coordinator. A floor whose BuildingIndex changes triggers a full rebuild instead of
        // moving under another building node.
        var buildingVm = new BuildingViewModel(building.BuildingIndex);

        typeVm.Children.Add(buildingVm);

        foreach (var floor in building.Floors)
            PopulateFloor(buildingVm, floor);
    }

    private void PopulateFloor(IItemComposite buildingVm, FloorEntry floorEntry)
    {
        var floorVm = new FloorViewModel(floorEntry.Floor);

        buildingVm.Children.Add(floorVm);

        _modelWizardCoordinator!.RegisterPropertyObserve(
            floorEntry.Floor,
            floorVm,
            this,
            FloorChangeClassificator);

        foreach (var zone in floorEntry.FireProtectionZones)
            PopulateZone(floorVm, zone);
    }

    private void PopulateUndefinedZones(
        IItemComposite typeVm,
        IReadOnlyList<FireProtectionZoneNameEntry> undefinedZones)
    {
        // Zones without placement are grouped under a building node built with index -1 rather
        // than a real building index. PopulateType calls this only when the list is non-empty, so
        // no empty group appears.
        var buildingVm = new BuildingViewModel(-1);

        typeVm.Children.Add(buildingVm);

        foreach (var zone in undefinedZones)
            PopulateZone(buildingVm, zone);
    }

    private void PopulateZone(IItemComposite parent, FireProtectionZoneNameEntry zoneNameEntry)
    {
        // Here the view item combines the zone with its rooms. It is the floor-based counterpart
        // of the area group in PopulateAreaZoneGroup.
        var fpzViewItem = new FireProtectionZonePropertyViewItem(zoneNameEntry.Zone, zoneNameEntry.Rooms);
        var zone = new FireProtectionZoneViewModel(fpzViewItem);

        _modelWizardCoordinator!.RegisterPropertyObserve(
            fpzViewItem,
            zone,
            this,
            FireProtectionZoneNameChangeClassificator);

        parent.Children.Add(zone);

        // The explicit type in this foreach casts each element to IRoomContour, so an element of
        // another type throws InvalidCastException here.
        foreach (IRoomContour room in zoneNameEntry.Rooms)
            PopulateRoom(zone, room);
    }

    private void PopulateRoom(IItemComposite zoneVm, IBuildingModelContour room)
    {
        var roomVm = new RoomViewModel(room);

        zoneVm.Children.Add(roomVm);

        _modelWizardCoordinator!.RegisterPropertyObserve(
            room,
            roomVm,
            this,
            RoomChangeClassificator);
    }

    /// <summary>
    /// Each classificator yields one or two change kinds for a property name. Here a ZoneName
    /// change yields ObjectModelTreeRebuild, and any other name yields only PropertyGrid.
    /// </summary>
    private static IEnumerable<DomainChangeKind> FireProtectionZoneNameChangeClassificator(string prop)
    {
        if (prop == nameof(FireProtectionZonePropertyViewItem.ZoneName))
            yield return DomainChangeKind.ObjectModelTreeRebuild;
        else
            yield return DomainChangeKind.PropertyGrid;
    }

    /// <summary>
    /// ContourName and RoomFloor refresh both trees in place. BuildingIndex needs a rebuild because
    /// a floor's parent node is chosen by building index. Any other property touches only the
    /// property grid.
    /// </summary>
    private static IEnumerable<DomainChangeKind> FloorChangeClassificator(string changedPropertyName)
    {
        if (changedPropertyName == nameof(IBuildingModelContour.ContourName))
        {
            yield return DomainChangeKind.ObjectModelTree;
            yield return DomainChangeKind.SystemModelTree;
        }
        else if (changedPropertyName == nameof(IBuildingModelFloorContour.RoomFloor))
        {
            yield return DomainChangeKind.ObjectModelTree;
            yield return DomainChangeKind.SystemModelTree;
        }
        else if (changedPropertyName == nameof(IBuildingModelFloorContour.BuildingIndex))
        {
            yield return DomainChangeKind.ObjectModelTreeRebuild;
        }
        else
            yield return DomainChangeKind.PropertyGrid;
    }

    /// <summary>
    /// Name is matched by nameof, but FireZones is matched by a literal string, so it must equal
    /// the raised property name exactly.
    /// </summary>
    private static IEnumerable<DomainChangeKind> AreaContourChangeClassificator(string changedPropertyName)
    {
        if (changedPropertyName == nameof(IBimAreaContour.Name))
        {
            yield return DomainChangeKind.ObjectModelTree;
            yield return DomainChangeKind.SystemModelTree;
        }
        else if (changedPropertyName == "FireZones")
            yield return DomainChangeKind.ObjectModelTreeRebuild;
        else
            yield return DomainChangeKind.PropertyGrid;
    }

    /// <summary>
    /// A room rename may raise either ContourName or RoomName, and both refresh the trees in place.
    /// A FireZones change rebuilds the section, and anything else goes to the property grid.
    /// </summary>
    private static IEnumerable<DomainChangeKind> RoomChangeClassificator(string changedPropertyName)
    {
        if (changedPropertyName == nameof(IBuildingModelContour.ContourName) ||
            changedPropertyName == "RoomName")
        {
            yield return DomainChangeKind.ObjectModelTree;
            yield return DomainChangeKind.SystemModelTree;
        }
        else if (changedPropertyName == "FireZones")
            yield return DomainChangeKind.ObjectModelTreeRebuild;
        else
            yield return DomainChangeKind.PropertyGrid;
    }
}
