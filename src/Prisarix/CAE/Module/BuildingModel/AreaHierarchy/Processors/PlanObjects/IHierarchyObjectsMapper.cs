/*
 * Combines a HierarchySelection with the ContourNesting to build an ObjectsToContourMap, returned
 * wrapped in an OperationResult rather than as a bare map.
 */
using Evos.Api.Model.Output;
using Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Models;
using Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Selection;

namespace Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Processors.PlanObjects;

internal interface IHierarchyObjectsMapper
{
	OperationResult<ObjectsToContourMap> BuildMap(
		HierarchySelection selection,
		ContourNesting nestedContoursByContour);
}
