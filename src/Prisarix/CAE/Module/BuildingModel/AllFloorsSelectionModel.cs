/*
 * Builds the root node of a floor-selection tree, adding one checkable FloorSelectionModel child
 * for each floor of the given building and starting out checked. Floors reads those children back,
 * and Text always returns a fixed localized label.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using Prisarix.CAE.Localization;
using Prisarix.CAE.Module.BuildingModel.IFaces;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Tree;
#nullable disable
namespace Prisarix.CAE.Module.BuildingModel;

public sealed class AllFloorsSelectionModel : ItemComposite
{
    public AllFloorsSelectionModel(IBuildingModelBuilding building)
    {
        // Children are added in the order of building.Floors.
        foreach (var floor in building.Floors) Children.Add(new FloorSelectionModel(floor));
        IsChecked = true;
    }

    [UsedImplicitly]
    public IEnumerable<FloorSelectionModel> Floors => GetChildren<FloorSelectionModel>();
    public override string Text { get => CaeProjectLocalizationDictionary.ВсеЭтажи.GetLocalizedString(); set { } }
    public override IEnumerable<Enum> Images => new List<Enum>();
    public override bool IsCheckable => true;
    public override bool IsCategoryCheckable => true;
}
