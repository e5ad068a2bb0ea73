/*
 * Root bar over a WPF ToolBarTray. Its child bands either come from the constructor or are
 * collected lazily from the studio's bars whose Parent is this instance, and then cached. Create
 * builds the bands in Index order, and Bands lists the ToolBar of each band that has one. The tray
 * holds no commands itself, so CreateControl returns null and most other members are fixed values
 * or no-ops.
 */
using System.Collections.Immutable;
using Prisarix.Studio.UI;
using Prisarix.Studio.UI.Bars;
using System.Drawing;
using System.Windows.Controls;
using Visibility = System.Windows.Visibility;
using Image = System.Drawing.Image;
using System.Linq;

namespace Prisarix.Studio.Core.UI.Bars.Tool;

internal sealed class ToolBarAdapter : ICommandBar
{
    private BarList _childs;

    public ToolBarAdapter(ToolBarTray tray)
    {
        // A null tray throws here, so Visible and Enabled can rely on _tray.
        Guard.ThrowIf.Argument.IsNull(tray, nameof(tray));
        _tray = tray;
    }

    internal ToolBarAdapter(ToolBarTray tray, BarList bands)
        : this(tray)
    {
        Guard.ThrowIf.Argument.IsNull(tray, nameof(tray));
        Guard.ThrowIf.Argument.IsNull(bands, nameof(bands));

        _childs = bands;
    }

    #region ICommandControl Members
    public void ShowContextMenu()
    {
    }

    public Point Location
    {
        get
        {
            return default;
        }
        set
        {
        }
    }

    public Size Size
    {
        get
        {
            return default;
        }
        set
        {
        }
    }

    public string Name
    {
        get
        {
            return "ToolBar";
        }
        set
        {
        }
    }

    public ICommandBar Parent
    {
        get
        {
            return null;
        }
    }

    public IBars Childs
    {
        get
        {
            // The lookup runs once and is cached; bars registered after the first call are not
            // picked up.
            if (_childs != null)
                return _childs;

            _childs = new BarList();

            foreach (ICommandBar c in Studio.Instance.Bars)
                if (c.Parent == this)
                    _childs.Add(c);

            return _childs;
        }
    }


    public IControls Controls
    {
        get
        {
            // Each get returns a new empty ControlList; the tray keeps no controls of its own.
            return new ControlList();
        }
    }

    public object Control
    {
        get
        {
            return _tray;
        }
        set
        {
            // Anything other than a ToolBarTray keeps the current tray.
            _tray = value as ToolBarTray ?? _tray;
        }
    }

    public string Text
    {
        get
        {
            return string.Empty;
        }
        set
        {
        }
    }

    public int Index
    {
        get
        {
            return 0;
        }
        set
        {
        }
    }

    public bool Visible
    {
        get
        {
            return _tray.Visibility == Visibility.Visible;
        }
        set
        {
            // Collapsed frees the tray's layout space when it is hidden.
            _tray.Visibility = value ? Visibility.Visible : Visibility.Collapsed;
        }
    }

    public bool Enabled
    {
        get
        {
            return _tray.IsEnabled;
        }
        set
        {
            _tray.IsEnabled = value;
        }
    }

    public ICommand Command
    {
        get
        {
            return null;
        }
        set
        {
        }
    }

    public Image Icon
    {
        get
        {
            return null;
        }
        set
        {
        }
    }

    public void Execute()
    {
    }

    public void Show()
    {
    }

    public void Hide()
    {
    }

    public object ParentControl
    {
        set
        {
            Parent.Control = value;
        }
    }

    public ICommandControl CreateControl(string name, ICommand command)
    {
        return null;
    }

    public void RemoveControl(ICommandControl c)
    {
    }

    public void Create()
    {
        // OrderBy is stable, so bands with equal indexes are created in list order.
        foreach (ICommandBar c in Childs.Cast<ICommandBar>().OrderBy(band => band.Index))
            c.Create();
    }
    #endregion

    /// <summary>
    /// Returns each band's name with its ToolBar, skipping bands whose Control is not a ToolBar,
    /// such as ones not yet created.
    /// </summary>
    internal ImmutableArray<(string Name, ToolBar ToolBar)> Bands()
    {
        var builder = ImmutableArray.CreateBuilder<(string, ToolBar)>();
        foreach (ICommandBar band in Childs.Cast<ICommandBar>())
        {
            if (band.Control is ToolBar tb)
                builder.Add((band.Name, tb));
        }
        return builder.ToImmutable();
    }

    private ToolBarTray _tray;
}
