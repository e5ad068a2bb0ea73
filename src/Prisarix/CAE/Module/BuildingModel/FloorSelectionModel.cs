/*
 * Tree node for one floor in the floor-selection list. Text formats the localized floor label with
 * the floor's RoomFloor and appends FloorDescription in parentheses when that description is not
 * blank.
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

public sealed class FloorSelectionModel : ItemComposite
{
    public FloorSelectionModel(IBuildingModelFloorWrapper floor) => Floor = floor;
    public IBuildingModelFloorWrapper Floor { get; }
    public override IEnumerable<Enum> Images => new List<Enum>();
    [UsedImplicitly]
    public override string Text
    {
        get
        {
            var txt = string.Format(CaeProjectLocalizationDictionary.Этаж_.GetLocalizedString(), Floor.FloorContour.RoomFloor);
            return string.IsNullOrWhiteSpace(Floor.FloorContour.FloorDescription) ? txt : $"{txt} ({Floor.FloorContour.FloorDescription})";
        }
        // The setter is empty, so Text is always recomputed from the wrapped floor.
        set { }
    }
    public override bool IsCheckable => true;
    public override bool IsCategoryCheckable => true;
}
