/*
 * Adapts one command to a WinForms menu entry: Create makes a ToolStripSeparator for the text "-"
 * and otherwise a ToolStripMenuItem that runs the command when clicked, then attaches it to the
 * parent bar's control. Visible, Enabled and Text write through to that ToolStripItem, and the
 * static helpers attach items to, or detach them from, either a ToolStrip or a ToolStripMenuItem's
 * drop-down.
 */
using System;
using Prisarix.Studio.Attributes;
using Prisarix.Studio.UI;
using Prisarix.Studio.UI.Bars;
using System.Drawing;
using System.Windows.Forms;

namespace Prisarix.Studio.Core.UI.Bars.Menu;

internal sealed class ContextMenuItemAdapter : ControlAdapter
{
    #region Constructors
    public ContextMenuItemAdapter(ICommandBar parent, string name, ICommand command)
        : base(parent, name, command)
    {
    }
    #endregion
    #region ICommandControl Members
    public override Image Icon
    {
        get
        {
            return base.Icon;
        }
        set
        {
            // The icon is stored even before Create; a live item also gets a new 16x16 bitmap copy
            // of it.
            base.Icon = value;
            ToolStripItem itm = Control as ToolStripItem;
            if (itm != null)
                itm.Image = value != null ? new Bitmap(value, new Size(16, 16)) : null;
        }
    }

    public override bool Visible
    {
        get
        {
            // Visible and Enabled cast Control directly, so they need Create to have run first.
            return ((ToolStripItem)Control).Visible;
        }
        set
        {
            ((ToolStripItem)Control).Visible = value;
        }
    }

    public override bool Enabled
    {
        get
        {
            return ((ToolStripItem)Control).Enabled;
        }
        set
        {
            ((ToolStripItem)Control).Enabled = value;
        }
    }

    public override string Text
    {
        get
        {
            return base.Text;
        }
        set
        {
            base.Text = value;
            if (Control != null)
                ((ToolStripItem)Control).Text = value;
        }
    }

    public override void Create()
    {
        ToolStripItem itm;
        // A "-" item gets no click handler; ContextMenuAdapter recognises separators by a null
        // Command and a ToolStripSeparator control.
        if (Text == "-")
        {
            itm = new ToolStripSeparator();
            Control = itm;
        }
        else
        {
            var item = new ToolStripMenuItem(Text);
            itm = item;

            Control = item;
            item.Click += new EventHandler(OnClick);

            if (Icon != null)
            {
                Image img = new Bitmap(Icon, new Size(16, 16));
                var imgList = new ImageList();
                imgList.ColorDepth = ColorDepth.Depth32Bit;
                imgList.ImageSize = new Size(16, 16);
                // Adding through an ImageList with Magenta as the mask colour makes magenta pixels
                // transparent; the image read back from the list is the 32-bit, 16x16 result.
                int i = imgList.Images.Add(img, Color.Magenta);
                img = imgList.Images[i];

                itm.Image = img;
            }
        }
        // For a context menu, Parent.Control is the ContextMenuStrip, which is a ToolStrip, so the
        // item is added to its top-level items.
        AddMenuItem(Parent.Control, itm);
    }

    public override void Hide()
    {
        Visible = false;
    }

    public override object ParentControl
    {
        set
        {
            Parent.Control = value;
        }
    }

    public override void Show()
    {
        Visible = true;
    }
    #endregion
    #region Event Handlers
    private void OnClick(object sender, EventArgs e)
    {
        Execute();
    }
    #endregion
    #region Helpers

    /// <summary>
    /// A ToolStrip takes the item at top level and a ToolStripMenuItem takes it in its drop-down;
    /// any other control type leaves the item unattached.
    /// </summary>
    internal static void AddMenuItem(object control, ToolStripItem item)
    {
        var menu = control as ToolStrip;
        if (menu != null)
        {
            menu.Items.Add(item);
            return;
        }

        var mItem = control as ToolStripMenuItem;
        mItem?.DropDownItems.Add(item);
    }

    /// <summary>
    /// Mirrors AddMenuItem: removes from a ToolStrip's items or a menu item's drop-down, and
    /// ignores other control types.
    /// </summary>
    internal static void RemoveMenuItem(object control, ToolStripItem item)
    {
        var menu = control as ToolStrip;
        if (menu != null)
        {
            menu.Items.Remove(item);
            return;
        }

        var mItem = control as ToolStripMenuItem;
        mItem?.DropDownItems.Remove(item);
    }
    #endregion
}
