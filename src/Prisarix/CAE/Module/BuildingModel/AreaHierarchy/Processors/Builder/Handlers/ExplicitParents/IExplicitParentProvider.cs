/*
 * Given the read-only list of hierarchy nodes, returns ParentLink entries as an enumerable
 * sequence, which may be empty.
 */
using Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Models;
using System.Collections.Generic;

namespace Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Processors.Builder.Handlers.ExplicitParents;

internal interface IExplicitParentProvider
{
	IEnumerable<ParentLink> GetParentLinks
	(
		IReadOnlyList<AreaHierarchyNode> nodes
	);
}
