/*
 * Adapts a command bar to a WinForms ContextMenuStrip that pops up at the cursor over its parent
 * bar's control. Create builds the strip, creates each sorted item control and hooks Opening, so
 * that every time the menu opens OnPopup rebuilds the visible items from the current command
 * state. Text, Index, Visible, Enabled, Command and Icon are fixed values whose setters are
 * ignored.
 */
using System;
using Prisarix.Studio.UI;
using Prisarix.Studio.UI.Bars;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Prisarix.Studio.Core.UI.Bars.Menu;

internal class ContextMenuAdapter : BarAdapter
{
    #region Constructors
    /// <summary>
    /// The bar's name is derived from the parent's name; for example, a parent named "Output" gives
    /// "Output\ContextMenu".
    /// </summary>
    public ContextMenuAdapter(ICommandBar parent)
        : base(new Prisarix.Studio.Attributes.BarAttribute(parent.Name + @"\ContextMenu"))
    {
        Parent = parent;
    }
    #endregion
    #region Overrides ICommandBar Members
    public override ICommandBar Parent { get; }

    public override ICommandControl CreateControl(string name, ICommand command)
    {
        return new ContextMenuItemAdapter(this, name, command);
    }

    public override object Control
    {
        get
        {
            return _Control;
        }
        set
        {
            // Assigning anything that is not a ContextMenuStrip stores null.
            _Control = value as ContextMenuStrip;
        }
    }

    public override string Text
    {
        get
        {
            return string.Empty;
        }
        set
        {
        }
    }

    public override int Index
    {
        get
        {
            return 0;
        }
        set
        {
        }
    }

    public override bool Visible
    {
        get
        {
            return true;
        }
        set
        {
        }
    }

    public override bool Enabled
    {
        get
        {
            return true;
        }
        set
        {
        }
    }

    public override ICommand Command
    {
        get
        {
            return null;
        }
        set
        {
        }
    }

    public override Image Icon
    {
        get
        {
            return null;
        }
        set
        {
        }
    }

    public override void Create()
    {
        Control = new ContextMenuStrip();
        _Control.Opening += OnPopup;
        // Sorting before Create fixes the order in which items are created and later re-added by
        // OnPopup.
        _Controls.Sort();
        foreach (ICommandControl c in Controls)
            c.Create();

    }

    public override void Show()
    {
        if (Control == null)
            return;

        var menu = Control as ContextMenuStrip;
        // Cursor.Position is in screen coordinates and Show(control, point) expects coordinates
        // relative to that control, hence the PointToClient conversion; the parent's Control must
        // be a WinForms Control.
        Point p = Cursor.Position;
        var cntrl = Parent.Control as global::System.Windows.Forms.Control;
        p = cntrl.PointToClient(p);
        menu.Show(cntrl, p);
    }

    public override void Hide()
    {
    }
    #endregion

    #region Private
    /// <summary>
    /// Runs on every opening: clears the strip, then re-adds each item whose command is Supported,
    /// with Enabled refreshed from the command. A command-less item is added only if it is a
    /// separator that does not directly follow another separator or the start of the menu. For
    /// example, [sep, A, sep, sep, unsupported B, sep] yields A, sep, and then the trailing
    /// separator is removed, leaving just A.
    /// </summary>
    private void OnPopup(object sender, CancelEventArgs e)
    {
        try
        {
            var menu = Control as ContextMenuStrip;
            menu.Items.Clear();
            // Starting as true drops separators at the top of the menu.
            bool prevSeparator = true;
            foreach (ICommandControl itm in Controls)
            {
                if (itm.Command != null)
                {
                    if (itm.Command.Supported)
                    {
                        itm.Enabled = itm.Command.Enabled;
                        menu.Items.Add(itm.Control as ToolStripItem);
                        prevSeparator = false;
                    }
                }
                else
                {
                    var separator = itm.Control is ToolStripSeparator;
                    if (separator && !prevSeparator)
                    {
                        menu.Items.Add((ToolStripItem)itm.Control);
                        prevSeparator = true;
                    }
                }
            }
            // A separator left as the last item is removed.
            if (prevSeparator && menu.Items.Count > 0)
                menu.Items.RemoveAt(menu.Items.Count - 1);
            // An empty menu is cancelled so that no blank popup appears.
            if (menu.Items.Count > 0)
                e.Cancel = false;
            else
                e.Cancel = true;
        }
        catch (Exception)
        {
        }
    }
    #endregion
    private ContextMenuStrip _Control;
}
