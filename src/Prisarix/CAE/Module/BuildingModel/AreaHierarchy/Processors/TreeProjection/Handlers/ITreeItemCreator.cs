/*
 * Builds tree items for a hierarchy node: one item for the node itself and a sequence of items for
 * its contours. The NodeType inherited from INodeTypeHandler tells which nodes it handles.
 */
using Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Handlers;
using Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Models;
using Prisarix.Studio.Tree;
using System.Collections.Generic;

namespace Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Processors.TreeProjection.Handlers;

internal interface ITreeItemCreator : INodeTypeHandler
{
	IItemComposite CreateNodeItem(AreaHierarchyNode node);

	IEnumerable<IItemComposite> CreateContourItems(AreaHierarchyNode node);
}
