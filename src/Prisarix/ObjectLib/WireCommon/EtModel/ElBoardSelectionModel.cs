/*
 * Leaf of the board selection tree that wraps one shell node and shows that node's ToString as its
 * caption.
 */
using System.Collections.Generic;
using Prisarix.CAE;
using Prisarix.Studio.Tree;

namespace Prisarix.ObjectLib.WireCommon.EtModel;

public sealed class ElBoardSelectionModel: ItemComposite
{
    public ElBoardSelectionModel(EtNode shell)
    {
        Shell = shell;
    }

    public EtNode Shell { get; }


    public override IEnumerable<System.Enum> Images => new List<System.Enum>();



    #region ItemBase interface

    public sealed override string Text
    {
        get => Shell.ToString(); 
        set { }
    }

    public sealed override bool IsCheckable => true;

    public override bool IsCategoryCheckable => true;

    #endregion

    /// <summary>
    /// Called from the parent node's SetChecked to mark this single board as selected.
    /// </summary>
    public void SetChecked()
    {
        IsChecked = true;
    }
}
