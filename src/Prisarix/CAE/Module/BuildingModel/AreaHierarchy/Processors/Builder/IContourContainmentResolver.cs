/*
 * Works out which local coordinate system contours lie inside which and returns a ContourNesting.
 * The contour list is read-only, while diagnostics is a mutable List that receives new entries.
 */
using Evos.Api.Model.Output;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Models;
using System.Collections.Generic;

namespace Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Processors.Builder;

internal interface IContourContainmentResolver
{
	ContourNesting Resolve
	(
		IReadOnlyList<ILocalCoordinateSystemContour> contours,
		List<OperationOutputEntry> diagnostics
	);
}
