/*
 * Builds the fire alarm control zone section of the object model tree from a drawing net.
 * BuildSection stores the net and coordinator, creates a fresh root and calls Populate. Populate
 * projects the net through FireAlarmControlZoneModelBuilder and adds nodes in the order building,
 * floor, zone, room. Each floor, zone and room node is registered with the coordinator, together
 * with a classificator that maps a changed property name to change kinds. Rebuild works only after
 * BuildSection has set the fields: it clears the root, drops this contributor's registrations and
 * populates again.
 */
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.CAE.Module.BuildingModel.BuildingModelWizardPlugins;
using Prisarix.CAE.Module.BuildingModel.GUI;
using Prisarix.Extensions;
using Prisarix.OPS.BuildingModels.FireAlarmControlZone.ViewModels;
using Prisarix.OPS.BuildingModels.SharedViewModels;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using JetBrains.Annotations;
using Prisarix.Common.Guard;

namespace Prisarix.OPS.BuildingModels.FireAlarmControlZone;

/// <summary>
///     Построитель дерева иформации об АПС.
/// </summary>
[Component]
public sealed class FireAlarmControlZoneContributor : IObjectModelTreeContributor
{
    /// <summary>
    /// Set only by BuildSection and read by Populate and Rebuild, so Rebuild throws through its
    /// guards if BuildSection has not run first.
    /// </summary>
    [CanBeNull]
    private IAcadNet? _net;
    [CanBeNull]
    private IItemComposite? _root;
    [CanBeNull]
    private ModelWizardCoordinator? _modelWizardCoordinator;

    public int Order => 1;

    /// <summary>
    /// Each call replaces the root with a new empty one, and this same instance is the one Rebuild
    /// later clears and refills.
    /// </summary>
    public IItem BuildSection([NotNull] IAcadNet net, [NotNull] ModelWizardCoordinator modelWizardCoordinator)
    {
        Guard.ThrowIf.Argument.IsNull(net);
        Guard.ThrowIf.Argument.IsNull(modelWizardCoordinator);

        _net = net;
        _modelWizardCoordinator = modelWizardCoordinator;

        _root = new FireAlarmControlZonesViewModel();
        Populate();
        
        return _root;
    }

    public void Rebuild()
    {
        Guard.ThrowIf.Argument.IsNull(_net);
        Guard.ThrowIf.Argument.IsNull(_root);
        Guard.ThrowIf.Argument.IsNull(_modelWizardCoordinator);
        
        // Clearing the same root keeps the item returned by BuildSection valid for its holder
        // instead of handing out a new node.
        _root.Children.Clear();
        
        // Populate registers every floor, zone and room again, so without this call the observers
        // for the discarded view models would stay next to the new ones.
        _modelWizardCoordinator.Unregister(this);
        
        Populate();
    }

    private void Populate()
    {
        // The projection is computed from the net on every call, so a rebuild shows the current
        // state of the drawing.
        var projection = FireAlarmControlZoneModelBuilder.Build(_net);
        
        foreach (var building in projection.Buildings)
            PopulateBuilding(_root!, building);
        // Runs after the defined buildings, so any undefined bucket is added last under the root.
        PopulateUndefinedBuilding(_root!, projection);
    }

    private void PopulateBuilding(IItemComposite parentVm, BuildingEntry building)
    {
        var buildVm = new BuildingViewModel(building.BuildingIndex);
        parentVm.Children.Add(buildVm);

        foreach (var floor in building.Floors)
            PopulateFloor(buildVm, floor);
    }

    private void PopulateFloor(IItemComposite parentVm, FloorEntry floorEntry)
    {
        var floorVm = new FloorViewModel(floorEntry.Floor);
        // The floor object from the entry is observed directly, and its property changes are
        // classified by FloorChangeClassificator.
        _modelWizardCoordinator!.RegisterPropertyObserve(floorEntry.Floor, floorVm, this, FloorChangeClassificator);
        parentVm.Children.Add(floorVm);
        foreach (var fz in floorEntry.FireAlarmControlZones)
            PopulateFireAlarmControlZone(floorVm, fz);
    }
    
    private void PopulateFireAlarmControlZone(
        IItemComposite parentVm, 
        FireAlarmControlZoneEntry fireAlarmControlZoneEntry)
    {
        // The zone and its rooms are wrapped in one property item, and that item, not the raw
        // zone, is what the coordinator observes for this node.
        var zoneVm = 
            new FireAlarmControlZonePropertyItem(fireAlarmControlZoneEntry.Zone, fireAlarmControlZoneEntry.Rooms);
        var fireAlarmControlZone = new ViewModels.FireAlarmControlZoneViewModel(zoneVm);
        _modelWizardCoordinator!.RegisterPropertyObserve(zoneVm, fireAlarmControlZone, this, FireAlarmControlZoneChangeClassificator);
        parentVm.Children.Add(fireAlarmControlZone);

        foreach (var room in fireAlarmControlZoneEntry.Rooms)
            PopulateRoom(fireAlarmControlZone, room);
    }

    private void PopulateRoom(IItemComposite parentVm, Acad.BuildingModel.IBuildingModelContour room)
    {
        var roomVm = new RoomViewModel(room);
        parentVm.Children.Add(roomVm);
        _modelWizardCoordinator!.RegisterPropertyObserve(room, roomVm, this, RoomChangeClassificator);
    }
    
    private void PopulateUndefinedBuilding(IItemComposite parentVm, FireAlarmControlZoneEntryProjection projection)
    {
        // With no undefined entries no node is added, so the tree never shows an empty bucket.
        if (projection.UndefinedRooms.IsEmpty())
            return;
        
        // Building index -1 marks the bucket for unassigned entries, and its zones attach directly
        // to it with no floor level in between.
        var buildVm = new BuildingViewModel(-1);
        parentVm.Children.Add(buildVm);
        
        foreach (var fz in projection.UndefinedRooms)
            PopulateFireAlarmControlZone(buildVm, fz);
    }
    
    /// <summary>
    /// Lazily yields change kinds for a floor property name. For example, "RoomFloor" yields Rename
    /// and then Reshape, "BuildingIndex" yields only Reparent, and any other name yields only
    /// NoAction.
    /// </summary>
    private static IEnumerable<DomainChangeKind> FloorChangeClassificator(string prop)
    {
        switch (prop)
        {
            case "ContourName":
            case "RoomFloor":
                yield return DomainChangeKind.Rename;
                yield return DomainChangeKind.Reshape;
                break;
            case "BuildingIndex":
                yield return DomainChangeKind.Reparent;
                break;
            default:
                yield return DomainChangeKind.NoAction;
                break;
        }
    }
    
    /// <summary>
    /// Both name properties yield Rename and then Reshape, and the four fire zone properties yield
    /// Reparent. Any other property name, including null, falls to NoAction.
    /// </summary>
    private static IEnumerable<DomainChangeKind> RoomChangeClassificator(string prop)
    {
        switch (prop)
        {
            case "ContourName":
            case "RoomName":
                yield return DomainChangeKind.Rename;
                yield return DomainChangeKind.Reshape;
                break;
            
            case "RoomFireZoneLabelPrp":
            case "FloorFireZones":
            case "RoomFireZones":
            case "CeilFireZones":
                yield return DomainChangeKind.Reparent;
                break;
            
            default:
                yield return DomainChangeKind.NoAction;
                break;
        }
    }

    private static IEnumerable<DomainChangeKind> FireAlarmControlZoneChangeClassificator(string prop)
    {
        // The string comparison is ordinal and case-sensitive, so only exactly "ZoneName" yields
        // Reparent.
        if (prop == "ZoneName")
            yield return DomainChangeKind.Reparent;
        else
            yield return DomainChangeKind.NoAction;
    }
}
