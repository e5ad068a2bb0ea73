/*
 * A command that opens the add-new-file form for the currently active project item. It reports
 * itself visible and enabled at all times and gates use through Supported.
 */
using System;
using Prisarix.Studio.Solution;

namespace Prisarix.Studio.Core.Solution;

internal sealed class AddNewFileCommand : ICommand
{
    #region ICommand Members
    public bool Supported
    {
        get
        {
            // True only while the active item is a project; ContextMenuAdapter's popup leaves out
            // any command whose Supported is false.
            return Studio.Instance.ActiveItem is IProject;
        }
    }

    public bool IsVisible
    {
        get
        {
            return true;
        }
    }

    public bool Enabled
    {
        get
        {
            return true;
        }
    }

    public object Target
    {
        get
        {
            throw new Exception("The method or operation is not implemented.");
        }
        set
        {
            throw new Exception("The method or operation is not implemented.");
        }
    }

    public void Do()
    {
        // The form is disposed when Do returns, after ShowDialog has returned.
        using var frm = new AddNewFileForm();
        frm.SetProjectItem(Studio.Instance.ActiveItem);
        Studio.Instance.MainForm.ShowDialog(frm);
    }
    #endregion
}
