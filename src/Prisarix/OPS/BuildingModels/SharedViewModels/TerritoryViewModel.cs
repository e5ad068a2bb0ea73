/*
 * Composite tree node for a territory contour, so child zone nodes can sit under it. The label is
 * the contour's Name, read on each access, and the property grid edits the contour directly.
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

public sealed class TerritoryViewModel : ItemComposite, IBuildingPropertyViewItem, IModelWizardCoordinatorItem, IComparable
{
    public IBimTerritoryAreaContour TerritoryContour { get; }

    public TerritoryViewModel(IBimTerritoryAreaContour territoryContour)
    {
        Guard.ThrowIf.Argument.IsNull(territoryContour);

        TerritoryContour = territoryContour;
    }

    public override string Text => TerritoryContour.Name;


    /// <summary>
    /// A new one-element array holding the fixed territory icon is returned on every read.
    /// </summary>
    public override IEnumerable<Enum> Images => new Enum[]
    {
        Prisarix.CAE.Images.Territory
    };

    public IEnumerable<object> PropertyItems => new object[] { TerritoryContour };

    public void UpdateText() => OnTextChanged();

    public void Save() => TerritoryContour.Save();

    /// <summary>
    /// Territories sort by name. Any object that is not a TerritoryViewModel compares as 0, meaning
    /// equal.
    /// </summary>
    public int CompareTo(object? obj) => obj is TerritoryViewModel viewModel ? StringNumberCompareHelper.Compare(Text, viewModel.Text) : 0;
}
