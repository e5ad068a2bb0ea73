/*
 * Projects an AreaHierarchyModel into a list of composite tree items, returned as a mutable List.
 */
using Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Models;
using Prisarix.Studio.Tree;
using System.Collections.Generic;

namespace Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Processors.TreeProjection;

public interface IAreaHierarchyTreeProjector
{
	List<IItemComposite> Project(AreaHierarchyModel model);
}
