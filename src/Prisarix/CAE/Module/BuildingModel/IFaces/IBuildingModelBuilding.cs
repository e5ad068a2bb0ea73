/*
 * A building in the model tree that can be compared for sorting. It exposes its index, its floors,
 * all its model objects, its tube connectors, its link points and the insert matrix currently
 * selected.
 */
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.BuildingModel.ModelObjects;
using Prisarix.Studio.Tree;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace Prisarix.CAE.Module.BuildingModel.IFaces;

public interface IBuildingModelBuilding : IItemComposite,
	IItem, ICategoryProvider, INotifyPropertyChanged, IComparable
{
	int BuildingIndex { get; }

	bool NotDefinedFloorsBuilding { get; }

	bool UseFloorAbsoluteHeight { get; set; }

	List<IBuildingModelObject> AllObjects { get; }

	/// <summary>
	/// A ReadOnlyCollection, unlike AllObjects and Links, which are mutable Lists that callers can
	/// change in place.
	/// </summary>
	ReadOnlyCollection<ConnectorModel> TubeModels { get; }

	IEnumerable<IBuildingModelFloorWrapper> Floors { get; }

	List<LinkPointModel> Links { get; }
	
	IBuildingInsertAreaMatrix SelectedTransformMatrix { get; set; }
}
