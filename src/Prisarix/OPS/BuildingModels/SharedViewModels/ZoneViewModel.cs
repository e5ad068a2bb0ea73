/*
 * Leaf tree node for an area zone contour, like the territory node but without children. It takes
 * its label from the contour's Name, shows a fixed zone icon, exposes the contour to the property
 * grid and saves through it.
 */
using System;
using System.Collections.Generic;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.CAE;
using Prisarix.CAE.Module.BuildingModel.GUI;
using Prisarix.CAE.Module.BuildingModel.IFaces;
using Prisarix.Studio.Tree;
using Prisarix.Utils;

namespace Prisarix.OPS.BuildingModels.SharedViewModels;

public sealed class ZoneViewModel : Item, IBuildingPropertyViewItem, IModelWizardCoordinatorItem, IComparable
{
    public IBimZoneAreaContour ZoneContour { get; }

    public ZoneViewModel(IBimZoneAreaContour zoneContour)
    {
        Guard.ThrowIf.Argument.IsNull(zoneContour);

        ZoneContour = zoneContour;
    }

    public override string Text => ZoneContour.Name;


    public override IEnumerable<Enum> Images => new Enum[]
    {
        Prisarix.CAE.Images.Zone
    };

    public IEnumerable<object> PropertyItems => new object[] { ZoneContour };

    /// <summary>
    /// UpdateText only raises the change notification. The new text comes from ZoneContour.Name
    /// when Text is read again.
    /// </summary>
    public void UpdateText() => OnTextChanged();

    public void Save() => ZoneContour.Save();

    /// <summary>
    /// Zones sort by name, and any other object compares as equal (0).
    /// </summary>
    public int CompareTo(object? obj) => obj is ZoneViewModel viewModel ? StringNumberCompareHelper.Compare(Text, viewModel.Text) : 0;
}
