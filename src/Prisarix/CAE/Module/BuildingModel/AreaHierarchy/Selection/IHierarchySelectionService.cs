/*
 * Shows the hierarchy model and returns the resulting HierarchySelection.
 */
using Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Models;

namespace Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Selection;

public interface IHierarchySelectionService
{
	HierarchySelection Show(AreaHierarchyModel model);
}
