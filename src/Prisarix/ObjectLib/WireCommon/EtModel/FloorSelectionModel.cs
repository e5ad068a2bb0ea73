/*
 * Floor node of the board selection tree. It holds one board leaf for each shell added, under a
 * caption built from the floor number and an optional description.
 */
using System.Collections.Generic;
using Prisarix.CAE;
using Prisarix.CAE.Localization;
using Prisarix.CAE.Module.BuildingModel;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Tree;

namespace Prisarix.ObjectLib.WireCommon.EtModel;

public sealed class FloorSelectionModel : ItemComposite
{
    public IBuildingModelFloorWrapper Floor;

    public FloorSelectionModel(IBuildingModelFloorWrapper floor)
    {
        Floor = floor;
    }

    /// <summary>
    /// There is no duplicate check, so adding the same shell twice gives two leaves.
    /// </summary>
    public void AddShell(EtNode shell)
    {
        Children.Add(new ElBoardSelectionModel(shell));
    }

    public IEnumerable<ElBoardSelectionModel> Boards => GetChildren<ElBoardSelectionModel>();

    public override IEnumerable<System.Enum> Images => new List<System.Enum>();

    #region ItemBase interface

    public sealed override string Text
    {
        get
        {
            // Formats the localized pattern with RoomFloor and appends the description in
            // parentheses when it is not blank. For example, a description "B1" adds " (B1)" after
            // the formatted text, while a whitespace-only description adds nothing.
            var text =
                string.Format(CaeProjectLocalizationDictionary.FloorBoardsCount.GetLocalizedString(), Floor.FloorContour.RoomFloor);
            if (!string.IsNullOrWhiteSpace(Floor.FloorContour.FloorDescription))
                return text + " (" + Floor.FloorContour.FloorDescription + ")";
            return text;
        }
        set { }
    }

    public sealed override bool IsCheckable => true;

    public override bool IsCategoryCheckable => true;

    #endregion

    /// <summary>
    /// Checks each board leaf and skips null entries.
    /// </summary>
    public void SetChecked()
    {
        foreach (var board in Boards)
        {
            board?.SetChecked();
        }
    }
}
