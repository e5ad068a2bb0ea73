/*
 * Hosts a command bar as a docking window of the main form. Create instantiates the control type
 * given by the bar's attribute and registers it with the docking manager under the bar's Name, and
 * Show, Hide and Visible all address the bar through that same Name. Commands added to the bar
 * become items of a private context menu, which is built on the first ShowContextMenu call.
 */
using System;
using Prisarix.Studio.Attributes;
using Prisarix.Studio.Utils;
using Prisarix.Studio.Core.UI.Bars.Menu;
using Prisarix.Studio.UI;
using Prisarix.Studio.UI.Bars;
using Prisarix.Utils;

namespace Prisarix.Studio.Core.UI.Bars.Dock;

internal class DockBarAdapter : BarAdapter, IDockingWindow
{
    #region Constructors
    public DockBarAdapter(BarAttribute cba)
        : base(cba)
    {
        _contextMenu = new ContextMenuAdapter(this);
    }
    #endregion
    #region IDockingWindow Members
    public override bool Visible
    {
        get
        {
            // A bar with no Control, for example one whose Create threw, reports hidden whatever
            // the docking manager says.
            return Control != null && Studio.Instance.MainForm.Docking.IsBarVisible(Name);
        }
    }
    #endregion
    #region ICommandBar Members
    public override ICommandControl CreateControl(string name, ICommand command)
    {
        // Controls are created on the context menu, so they appear there and not inside the docked
        // window.
        return _contextMenu.CreateControl(name, command);
    }

    public override void Create()
    {
        try
        {
            // The control type needs a public parameterless constructor; a failure here or in
            // AddBar is logged and the bar stays unregistered.
            Control = Activator.CreateInstance(Attribute.ControlType);
            Studio.Instance.MainForm.Docking.AddBar(
                Name,
                Control,
                Text,
                Icon != null ? ImageConverter.Convert(Icon)?.ToImageSource() : null);
        }
        catch (Exception ex)
        {
            ExceptionLogger.Log(ex);
        }
    }

    public override void ShowContextMenu()
    {
        // The menu strip is built once and then reused.
        if (_contextMenu.Control == null)
            _contextMenu.Create();
        _contextMenu.Show();
    }

    public override void Show()
    {
        Studio.Instance.MainForm.Docking.ShowBar(Name);
    }

    public override void Hide()
    {
        Studio.Instance.MainForm.Docking.HideBar(Name);
    }
    #endregion
    private readonly ContextMenuAdapter _contextMenu;
}
