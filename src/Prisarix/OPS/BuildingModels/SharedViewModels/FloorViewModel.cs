/*
 * Tree and property-grid item wrapping one floor contour. The caption and icons are read live from
 * the contour, the contour is the only property object, and Save passes straight through to it.
 */
using System;
using System.Collections.Generic;
using Prisarix.Acad.BuildingModel;
using Prisarix.CAE.Module.BuildingModel.GUI;
using Prisarix.CAE.Module.BuildingModel.IFaces;
using Prisarix.Studio.Tree;
using Prisarix.Utils;

namespace Prisarix.OPS.BuildingModels.SharedViewModels
{
  public sealed class FloorViewModel : ItemComposite, IBuildingPropertyViewItem, IModelWizardCoordinatorItem, IComparable
  {
    public IBuildingModelFloorContour FloorContour { get; }

    public FloorViewModel(IBuildingModelFloorContour floorContour)
    {
      Guard.ThrowIf.Argument.IsNull(floorContour, nameof(floorContour));
      
      FloorContour = floorContour;

    }
    /// <inheritdoc />
    public override string Text => FloorContour.ContourName;

    /// <inheritdoc />
    public override IEnumerable<System.Enum> Images => FloorContour.TreeImages;

    public IEnumerable<object> PropertyItems => new object[] {FloorContour};

    /// <summary>
    /// Text has no backing field, so after the contour name changes this must be called to raise
    /// the change notification.
    /// </summary>
    public void UpdateText()
    {
      OnTextChanged();
    }

    public void Save()
    {
      FloorContour.Save();
    }

    public int CompareTo(object obj)
    {
      if(obj is FloorViewModel compareViewModel)
        return StringNumberCompareHelper.Compare(Text, compareViewModel.Text);
      
      // Anything that is not a FloorViewModel, null included, compares as equal.
      return 0;
    }
  }
}
