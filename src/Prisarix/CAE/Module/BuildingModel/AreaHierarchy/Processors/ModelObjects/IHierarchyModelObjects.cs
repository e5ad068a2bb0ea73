/*
 * Produces model objects, each paired with its plan object, wrapped in an OperationResult. Inputs
 * are the map from plan objects to contours, a Matrix3d per contour, the chosen insertion matrix
 * and the building model context, so the transforms must be resolved before this call.
 */
using Evos.Api.Model.Output;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Models;
using Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Selection.Coordinates;
using Prisarix.Utils.Point3d;
using System.Collections.Generic;

namespace Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Processors.ModelObjects;

internal interface IHierarchyModelObjects
{
	OperationResult<IReadOnlyList<ModelObjectWithPlanObject>> Generate(
		ObjectsToContourMap contourByPlanObject,
		IReadOnlyDictionary<ILocalCoordinateSystemContour, Matrix3d> transformsByContour,
		AreaHierarchyInsertAreaMatrix insertion,
		BuildingModelContext context);
}
