/*
 * Adapts one command to a WPF toolbar button. Create adds the button to the parent band's ToolBar,
 * with Text as the tooltip and the icon, or the text when there is no icon, as content. Visible,
 * Enabled and later icon changes write through to that button.
 */
using Prisarix.Studio.UI;
using Prisarix.Studio.UI.Bars;
using Image = System.Drawing.Image;
using Prisarix.Utils;
using System.Windows;
using System.Windows.Controls;
namespace Prisarix.Studio.Core.UI.Bars.Tool;

internal sealed class ToolButtonAdapter : ControlAdapter
{
    #region Constructors
    public ToolButtonAdapter(ICommandBar parent, string name, ICommand command)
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
            // Once the button exists, an icon change rebuilds its content.
            if (Control is Button button)
                button.Content = ButtonContent();
        }
    }

    public override object ParentControl
    {
        set
        {
            Parent.Control = value;
        }
    }

    public override bool Visible
    {
        get
        {
            return ((Button)Control).Visibility == Visibility.Visible;
        }
        set
        {
            ((Button)Control).Visibility = value ? Visibility.Visible : Visibility.Collapsed;
        }
    }

    public override bool Enabled
    {
        get
        {
            return ((Button)Control).IsEnabled;
        }
        set
        {
            ((Button)Control).IsEnabled = value;
        }
    }

    public override void Create()
    {
        var bar = Parent.Control as ToolBar;
        // The parent band must already have created its ToolBar; otherwise the guard throws.
        Guard.ThrowIf.Variable.IsNull(bar, nameof(bar));

        // Tag lets code that holds only the Button reach this adapter.
        var button = new Button() { ToolTip = Text, Tag = this };
        Control = button;
        button.Content = ButtonContent();
        button.Click += (_, _) =>
        {
            Execute();
        };
        bar.Items.Add(button);
    }
    #endregion
    private const double IconSize = 16;
    /// <summary>
    /// Falls back to the text when there is no icon; otherwise returns a 16x16 image built from the
    /// icon.
    /// </summary>
    private object ButtonContent()
    {
        if (Icon == null)
            return Text;

        var img = new System.Windows.Controls.Image();
        img.Source = ImageConverter.Convert(Icon)?.ToImageSource();
        img.Width = IconSize;
        img.Height = IconSize;
        return img;
    }
}
