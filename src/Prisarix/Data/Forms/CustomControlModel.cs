/*
 * Tracks the custom control shown for the selected item and caches one control per runtime type of
 * the item's object, so selecting another item of the same type reuses the same instance. Load
 * resets both flags and clears the previous control's selection. It then takes a control from the
 * cache or the finder service, configures it, and raises change notifications for bindings.
 * Changes reported by the active control are relayed through CustomPropertyChanged. Dispose
 * disposes every cached control that implements IDisposable and empties the cache.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;

using Prisarix.Data.Forms.WPF;
using Prisarix.Graphic.Interfaces;
using Prisarix.Reflection;
using Prisarix.Studio.Forms;

namespace Prisarix.Data.Forms;

internal sealed class CustomControlModel :
    INotifyPropertyChanged,
    IDisposable
{
    private readonly ICustomControlFinderService _controlFinder = CwPlatform.ResolveNotNull<ICustomControlFinderService>();
    /// <summary>
    /// Values may be null, because a finder miss is cached as well. A type with no custom control
    /// is therefore searched only once.
    /// </summary>
    private readonly Dictionary<Type, IDbPropertyCustomControl> _customControls = new();
    private IDbPropertyCustomControl? _propertyCustomControl;
    private bool _isCustomControl;
    private bool _isGraphicTab;

    public FrameworkElement? CustomControl
    {
        get
        {
            return PropertyCustomControl as FrameworkElement;
        }
    }

    public void Load(IItemObject? itemObject, bool isReadOnly, ITreeControl? control)
    {
        IsCustomControl = false;
        IsGraphicTab = false;
        // The old control's selection is cleared first, so it no longer holds the previous item
        // even when the new item is null or has no control.
        PropertyCustomControl?.SelectObject(null);

        if (itemObject == null)
        {
            return;
        }

        IsGraphicTab = itemObject.Object is IDbGraphicProvider;

        PropertyCustomControl = GetCustomControl(itemObject);

        // A control that is not a FrameworkElement still stays in PropertyCustomControl, but
        // IsCustomControl remains false, so the default view is shown.
        if (PropertyCustomControl is not FrameworkElement)
        {
            return;
        }

        PropertyCustomControl.IsReadOnly = isReadOnly;
        PropertyCustomControl.SelectObject(itemObject);
        // The tree control takes over the custom control's property grid only when a tree control
        // is supplied.
        if (control != null)
        {
            control.PropertyGrid = PropertyCustomControl.PropertyGrid;
        }

        // This is set last, so IsDefaultControl changes only after the control is
        // read-only-flagged, selected and wired to the tree.
        IsCustomControl = true;
    }

    private IDbPropertyCustomControl? GetCustomControl(IItemObject itemObject)
    {
        // A null object gives a null type, so nothing is cached and the finder is not called.
        Type? type = itemObject.Object?.GetType();

        if (type == null)
        {
            return null;
        }

        if (_customControls.TryGetValue(type, out IDbPropertyCustomControl? customControl))
        {
            return customControl;
        }

        customControl = _controlFinder.GetCustomControl(itemObject);

        // Add cannot hit a duplicate key here because TryGetValue just missed. Null results are
        // stored too.
        _customControls.Add(type, customControl);

        return customControl;
    }

    public DataBaseWindow? ParentForm
    {
        get
        {
            return PropertyCustomControl?.ParentForm;
        }
        set
        {
            if (PropertyCustomControl != null)
            {
                PropertyCustomControl.ParentForm = value;
            }
        }
    }

    public IDbPropertyCustomControl? PropertyCustomControl
    {
        get
        {
            return _propertyCustomControl;
        }
        set
        {
            // The handler is detached before replacement, so a control that is no longer active
            // stops raising CustomPropertyChanged on this model.
            if (_propertyCustomControl != null)
            {
                _propertyCustomControl.PropertyChanged -= PropertyCustomControlPropertyChanged;
            }

            _propertyCustomControl = value;

            OnPropertyChanged(nameof(CustomControl));
            OnPropertyChanged(nameof(PropertyCustomControl));

            if (_propertyCustomControl != null)
            {
                _propertyCustomControl.PropertyChanged += PropertyCustomControlPropertyChanged;
            }
        }
    }

    private void PropertyCustomControlPropertyChanged(object? sender, EventArgs e)
    {
        OnCustomPropertyChanged();
    }

    public bool IsCustomControl
    {
        private get
        {
            return _isCustomControl;
        }
        set
        {
            _isCustomControl = value;
            // IsDefaultControl is derived from this flag, so both names are notified.
            OnPropertyChanged("IsDefaultControl");
            OnPropertyChanged("IsCustomControl");
        }
    }

    public bool IsGraphicTab
    {
        get
        {
            return _isGraphicTab;
        }
        set
        {
            _isGraphicTab = value;

            OnPropertyChanged(nameof(IsGraphicTab));
        }
    }

    public bool IsDefaultControl
    {
        get
        {
            return !IsCustomControl;
        }
    }

    internal bool ShowDescription { get; set; }

    public event PropertyChangedEventHandler? PropertyChanged;

    private void OnPropertyChanged(string property)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(property));
    }

    public event EventHandler? CustomPropertyChanged;

    internal void OnCustomPropertyChanged()
    {
        CustomPropertyChanged?.Invoke(this, EventArgs.Empty);
    }

    public void Dispose()
    {
        foreach (IDbPropertyCustomControl control in _customControls.Values)
        {
            (control as IDisposable)?.Dispose();
        }

        _customControls.Clear();

        // The field is cleared directly rather than through the setter, so no PropertyChanged
        // notifications are raised.
        _propertyCustomControl = null;
    }

    public void RefreshPropertyGrid()
    {
        // Every cached control is refreshed, not only the active one. Null entries left by failed
        // lookups are skipped.
        foreach (IDbPropertyCustomControl? control in _customControls.Values)
        {
            control?.RefreshPropertyGrid();
        }
    }
}
