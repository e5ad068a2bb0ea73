/*
 * Adapts one command to a WPF menu entry: Create builds a Separator for the name "-" and otherwise
 * a MenuItem that runs the command when clicked, then attaches it to the parent bar's control.
 * Icon, Visible, Enabled and Text write through to the MenuItem, and the static helpers attach
 * elements to, or detach them from, a top-level Menu or a parent MenuItem.
 */
using System;
using Prisarix.Studio.Attributes;
using Prisarix.Studio.UI;
using Prisarix.Studio.UI.Bars;
using System.Windows.Controls;
using Image = System.Drawing.Image;
using Prisarix.Utils;
using System.Windows;

namespace Prisarix.Studio.Core.UI.Bars.Menu;

internal sealed class MenuItemAdapter : ControlAdapter
{
    #region Constructors
    public MenuItemAdapter(ICommandBar parent, string name, ICommand command)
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
            base.Icon = value;
            // Only a MenuItem gets the icon, wrapped in a 16x16 WPF Image; a separator ignores it.
            if (Control is MenuItem itm)
                itm.Icon = new System.Windows.Controls.Image
                {
                    Source = ImageConverter.Convert(value)?.ToImageSource(),
                    Height = 16,
                    Width = 16
                };
        }
    }

    public override bool Visible
    {
        get
        {
            return ((MenuItem)Control).IsVisible;
        }
        set
        {
            ((MenuItem)Control).Visibility = value ? Visibility.Visible : Visibility.Hidden;
        }
    }

    public override bool Enabled
    {
        get
        {
            return ((MenuItem)Control).IsEnabled;
        }
        set
        {
            ((MenuItem)Control).IsEnabled = value;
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
            // Converts "&" access-key markers to WPF's "_".
            if (Control is MenuItem item)
                item.Header = value.Replace("&", "_");
        }
    }

    public override void Create()
    {
        // The header comes from the last backslash-separated segment of Name; for example,
        // "File\Recent\-" gives "-" and so a separator. It is used as it is, without the "&" to
        // "_" conversion the Text setter applies.
        string[] arr = Name.Split('\\');
        string name = arr.Length == 0
            ? Name
            : arr[arr.Length - 1];
        Control control;
        if (name == "-")
        {
            control = new Separator();
            Control = control;
        }
        else
        {
            control = new MenuItem
            {
                Header = name
            };
            var item = (MenuItem)control;
            Control = item;
            item.Click += OnClick;

            if (Icon != null)
            {
                var i = new System.Windows.Controls.Image
                {
                    Source = ImageConverter.Convert(Icon)?.ToImageSource(),
                    Height = 16,
                    Width = 16
                };
                item.Icon = i;
            }
        }
        // The element goes under a top-level Menu or a parent MenuItem, whichever Parent.Control
        // is.
        AddMenuItem(Parent.Control, control);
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
    /// A Menu takes the element at top level and a MenuItem takes it as a sub-item; any other
    /// control type leaves it unattached.
    /// </summary>
    internal static void AddMenuItem(object control, Control item)
    {
        var menu = control as System.Windows.Controls.Menu;
        if (menu != null)
        {
            menu.Items.Add(item);
            return;
        }

        var mItem = control as MenuItem;
        mItem?.Items.Add(item);
    }

    /// <summary>
    /// Mirrors AddMenuItem for removal, and ignores other control types.
    /// </summary>
    internal static void RemoveMenuItem(object control, MenuItem item)
    {
        var menu = control as System.Windows.Controls.Menu;
        if (menu != null)
        {
            menu.Items.Remove(item);
            return;
        }

        var mItem = control as MenuItem;
        mItem?.Items.Remove(item);
    }
    #endregion
}
