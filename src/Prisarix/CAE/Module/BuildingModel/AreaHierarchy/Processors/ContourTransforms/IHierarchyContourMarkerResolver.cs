/*
 * Pairs contours with floor markers: from read-only lists of both, it returns a read-only
 * dictionary keyed by contour and adds issues to the mutable diagnostics list.
 */
using Evos.Api.Model.Output;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.Ifaces.Contours;
using System.Collections.Generic;

namespace Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Processors.ContourTransforms;

internal interface IHierarchyContourMarkerResolver
{
	IReadOnlyDictionary<ILocalCoordinateSystemContour, IFloorMarker> Resolve(
		IReadOnlyList<ILocalCoordinateSystemContour> contours,
		IReadOnlyList<IFloorMarker> markers,
		List<OperationOutputEntry> diagnostics);
}
