/*
 * Node that groups boards whose owner object has no floor contour, shown under a localized
 * "without building" caption. The node starts checked, holds one leaf for each shell passed to
 * AddShell, and SetChecked checks every leaf.
 */
using System.Collections.Generic;
using Prisarix.CAE;
using Prisarix.CAE.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Tree;

namespace Prisarix.ObjectLib.WireCommon.EtModel;

public sealed class WithoutBuildingSelectionModel : ItemComposite
{
    public WithoutBuildingSelectionModel()
    {
        IsChecked = true;
    }

    /// <summary>
    /// Appends one leaf per shell in input order, with no duplicate check.
    /// </summary>
    public void AddShell(IReadOnlyList<EtNode> shells)
    {
        foreach (var shell in shells)
        {
            var boardSelectionModel = new ElBoardSelectionModel(shell);
            Children.Add(boardSelectionModel);
        }
    }

    public IEnumerable<ElBoardSelectionModel> Boards => GetChildren<ElBoardSelectionModel>();

    #region ItemBase interface

    public sealed override string Text
    {
        get => CaeProjectLocalizationDictionary.WithoutBuilding.GetLocalizedString();
        set { }
    }

    public override IEnumerable<System.Enum> Images => new List<System.Enum>();

    public sealed override bool IsCheckable => true;

    public override bool IsCategoryCheckable => true;

    #endregion

    /// <summary>
    /// Checks each board leaf. This node's own IsChecked value is left as it is.
    /// </summary>
    public void SetChecked()
    {
        foreach (var board in Boards)
        {
            board.SetChecked();
        }
    }
}
