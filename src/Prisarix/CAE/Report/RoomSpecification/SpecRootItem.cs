/*
 * Root of the export tree: carries the project name and wraps each building in a BuildingSpecItem.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.CAE.Report.Specification.BuildingModel;

namespace Prisarix.CAE.Report.RoomSpecification
{
    public sealed class SpecRootItem
    {
        public IReadOnlyList<BuildingSpecItem> Buildings;
        public string ProjectName;
        public SpecRootItem(string projectName, IReadOnlyList<SpecificationBuilding> buildings)
        {
            Guard.ThrowIf.Argument.IsNull(projectName, nameof(projectName));
            Guard.ThrowIf.Argument.IsNull(buildings, nameof(buildings));
            // Wrapping happens once, into a new list, so later changes to the source list are not
            // reflected here.
            Buildings = buildings.Select(CreateBuildingItem).ToList();
            ProjectName = projectName;
        }

        private BuildingSpecItem CreateBuildingItem(SpecificationBuilding building)
        {
            return new BuildingSpecItem(building);
        }
    }
}
