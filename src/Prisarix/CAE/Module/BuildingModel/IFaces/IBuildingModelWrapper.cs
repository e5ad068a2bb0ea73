/*
 * Shared base for tree wrappers around a building model contour. It is comparable for sorting,
 * notifies property changes, and through the interfaces it extends it lists property items and
 * gives an area contour.
 */
using Prisarix.Acad.BuildingModel;
using Prisarix.CAE.Module.BuildingModel.TerritoryServices.ViewModels;
using Prisarix.Studio.Tree;
using System;
using System.ComponentModel;

namespace Prisarix.CAE.Module.BuildingModel.IFaces;

public interface IBuildingModelWrapper : IComparable, IItem,
	ICategoryProvider, INotifyPropertyChanged, IBuildingPropertyViewItem, IBimAreaContourViewModel
{
	IBuildingModelContour Contour { get; }
}
