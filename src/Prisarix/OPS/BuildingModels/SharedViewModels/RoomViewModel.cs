/*
 * Leaf tree node for a room contour. Its text and icons are read live from the contour, the
 * property grid shows the contour itself, and saving delegates to it.
 */
using System;
using System.Collections.Generic;
using Prisarix.Acad.BuildingModel;
using Prisarix.CAE.Module.BuildingModel.GUI;
using Prisarix.CAE.Module.BuildingModel.IFaces;
using Prisarix.Studio.Tree;
using Prisarix.Utils;

namespace Prisarix.OPS.BuildingModels.SharedViewModels;

public sealed class RoomViewModel : Item, IBuildingPropertyViewItem, IModelWizardCoordinatorItem, IComparable
{
    public IBuildingModelContour RoomContour { get; }

    public RoomViewModel(IBuildingModelContour roomContour)
    {
        Guard.ThrowIf.Argument.IsNull(roomContour);

        RoomContour = roomContour;
    }

    public override string Text => RoomContour.ContourName;

    public override IEnumerable<Enum> Images => RoomContour.TreeImages;

    public IEnumerable<object> PropertyItems => new object[] { RoomContour };

    public void UpdateText() => OnTextChanged();

    public void Save() => RoomContour.Save();

    /// <summary>
    /// Rooms sort by name through StringNumberCompareHelper. Any object that is not a RoomViewModel
    /// compares as equal (0).
    /// </summary>
    public int CompareTo(object? obj) => obj is RoomViewModel viewModel ? StringNumberCompareHelper.Compare(Text, viewModel.Text) : 0;
}
