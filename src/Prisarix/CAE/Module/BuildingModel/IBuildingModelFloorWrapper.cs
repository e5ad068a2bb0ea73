/*
 * Wraps one floor of a building for the tree and property views. It holds the floor contour, the
 * building index, the model object providers and a settable floor marker, and it accepts further
 * contours through AddContour.
 */
using Prisarix.Acad.BuildingModel;
using Prisarix.CAE.Module.BuildingModel.IFaces;
using Prisarix.CAE.Module.BuildingModel.TerritoryServices.ViewModels;
using Prisarix.Studio.Tree;
using System.Collections.Generic;
using System.ComponentModel;

namespace Prisarix.CAE.Module.BuildingModel;

public interface IBuildingModelFloorWrapper : IBuildingModelWrapper, IItem,
	ICategoryProvider, INotifyPropertyChanged, IBimAreaContourViewModel
{
	IBuildingModelFloorContour FloorContour { get; }

	ICollection<IBuildingModelObjectProvider> ModelObjects { get; }

	IFloorMarker Marker { get; set; }

	int BuildingIndex { get; }

	void AddContour(IBuildingModelContour contour);
}
