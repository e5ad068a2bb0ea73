/*
 * Adapts a command bar to a WPF submenu: Create builds a MenuItem, attaches it to the parent's
 * control and then creates its commands and child bars in Index order. Commands added after Create
 * are built at once, and each time the submenu opens the Enabled state of its items is refreshed
 * from their commands.
 */
using System;
using Prisarix.Studio.Attributes;
using Prisarix.Studio.UI;
using Prisarix.Studio.UI.Bars;
using System.Windows.Controls;
using System.Collections;

namespace Prisarix.Studio.Core.UI.Bars.Menu;

internal sealed class MenuBarAdapter : BarAdapter
{
    #region Constructors
    public MenuBarAdapter(BarAttribute cba)
        : base(cba)
    {
    }
    #endregion

    #region ICommandControl Members
    public override ICommandControl CreateControl(string name, ICommand command)
    {
        var mi = new MenuItemAdapter(this, name, command);
        // Once the submenu exists, a new item is built at once; otherwise the later Create call
        // builds it with the rest.
        if (Control != null)
            mi.Create();
        return mi;
    }

    public override object ParentControl
    {
        set
        {
            Parent.Control = value;
        }
    }

    public override void RemoveControl(ICommandControl c)
    {
        base.RemoveControl(c);
        // The item's WPF element is detached only when the submenu has already been built.
        if (Control != null)
            MenuItemAdapter.RemoveMenuItem(Control, c.Control as MenuItem);
    }
    #endregion

    #region Private
    /// <summary>
    /// Runs on SubmenuOpened so that Enabled reflects the commands' current state; command-less
    /// entries are left as they are.
    /// </summary>
    private void OnPopup(object sender, EventArgs e)
    {
        foreach (ICommandControl itm in Controls)
        {
            if (itm.Command != null)
                itm.Enabled = itm.Command.Enabled;
        }
    }
    #endregion

    #region Overrides BarBase methods
    public override void Create()
    {
        // WinForms-style "&" access-key markers become WPF's "_" markers.
        Control = new MenuItem() { Header = Text.Replace("&", "_") };
        var item = (MenuItem)Control;
        item.SubmenuOpened += OnPopup;

        MenuItemAdapter.AddMenuItem(Parent.Control, item);

        // Commands and child bars go into parallel lists of indexes and items so that they can be
        // sorted together.
        var indexes = new ArrayList();
        var itms = new ArrayList();

        foreach (ICommandControl itm in Controls)
        {
            indexes.Add(itm.Index);
            itms.Add(itm);
        }

        foreach (ICommandBar c in Childs)
        {
            indexes.Add(c.Index);
            itms.Add(c);
        }

        var lidx = new int[indexes.Count];
        var aitm = new object[itms.Count];
        indexes.CopyTo(lidx);
        itms.CopyTo(aitm);
        // Sorts items by their Index key; for example, a command with Index 2 and a child bar with
        // Index 1 end up with the child bar created first. Items with equal indexes have no
        // guaranteed order.
        Array.Sort(lidx, aitm);

        foreach (ICommandControl itm in aitm)
            itm.Create();

    }
    #endregion
}
