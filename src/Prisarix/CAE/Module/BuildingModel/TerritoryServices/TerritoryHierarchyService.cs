/*
 * Builds the tree of view models for territories, zones and buildings. When asked, it first loads
 * the area contours into the net, then AreaHierarchyBuilder groups them into a model. The model
 * becomes a flat list of roots: territories first, then zones outside any territory, then
 * buildings with no parent. Zones are walked recursively, so nested zones keep their depth, and
 * buildings are always leaves.
 */
using Prisarix.Acad;
using Prisarix.CAE.Contours;
using Prisarix.CAE.Module.BuildingModel.TerritoryServices.ViewModels;
using Prisarix.Studio.Tree;
using System.Collections.Generic;
using Prisarix.Utils;
using Prisarix.Acad.Ifaces.Contours;

namespace Prisarix.CAE.Module.BuildingModel.TerritoryServices
{
    [Component]
    public class TerritoryHierarchyService : ITerritoryHierarchyService
    {
        private readonly IUgoTypes _ugoTypes;

        public TerritoryHierarchyService(IUgoTypes ugoTypes)
        {
            Guard.ThrowIf.Argument.IsNull(ugoTypes);
            _ugoTypes = ugoTypes;
        }

        public List<IItemComposite> BuildHierarchy(IAcadNet net, bool loadContours)
        {
            // Contours are loaded before the builder reads the net, so when loadContours is true
            // the builder already sees them.
            LoadContours(net, loadContours);
            var builder = new AreaHierarchyBuilder(net);
            var areaEntries = builder.Build();

            return BuildHierarchyTree(areaEntries);
        }

        private void LoadContours(IAcadNet net, bool loadContours)
        {
            if (loadContours)
            {
                // The predicate loads only objects whose UGO type, looked up by id, implements
                // IBimAreaContour. When loadContours is false the net is used as it is.
                net.Load(objectId =>
                {
                    var type = _ugoTypes.GetTypeById(objectId);
                    return typeof(IBimAreaContour).IsAssignableFrom(type);
                });
            }
        }

        private static List<IItemComposite> BuildHierarchyTree(AreaHierarchyModel areaEntries)
        {
            var result = new List<IItemComposite>();

            // The three loops fix the root order: territories, then standalone zones, then
            // standalone buildings.
            foreach (var entry in areaEntries.TerritoryEntries)
            {
                var territoryVm = PopulateTerritory(entry);
                result.Add(territoryVm);
            }

            foreach (var entry in areaEntries.StandaloneZoneEntries)
            {
                var zoneVm = PopulateZone(entry);
                result.Add(zoneVm);
            }

            foreach (var entry in areaEntries.StandaloneBuildings)
            {
                result.Add(PopulateBuilding(entry.Building));
            }

            return result;
        }

        private static BimTerritoryViewModel PopulateTerritory(TerritoryEntry territoryEntry)
        {
            var territoryVm = new BimTerritoryViewModel(territoryEntry.Territory);

            // Inside a territory, zones come before buildings; PopulateZone applies the same order
            // at every nested level.
            foreach (var zoneEntry in territoryEntry.ZoneEntries)
            {
                territoryVm.Children.Add(PopulateZone(zoneEntry));
            }

            foreach (var buildingEntry in territoryEntry.Buildings)
            {
                territoryVm.Children.Add(PopulateBuilding(buildingEntry.Building));
            }

            return territoryVm;
        }


        private static BimZoneViewModel PopulateZone(ZoneEntry zoneEntry)
        {
            var zoneVm = new BimZoneViewModel(zoneEntry.Zone);

            // Recursion follows ZoneEntries to any depth; each nested zone becomes a child of its
            // parent zone's view model.
            foreach (var child in zoneEntry.ZoneEntries)
            {
                zoneVm.Children.Add(PopulateZone(child));
            }

            foreach (var buildingEntry in zoneEntry.Buildings)
            {
                zoneVm.Children.Add(PopulateBuilding(buildingEntry.Building));
            }

            return zoneVm;
        }

        private static BimBuildingViewModel PopulateBuilding(IBimBuildingAreaContour building)
        {
            return new BimBuildingViewModel(building);
        }
    }
}
