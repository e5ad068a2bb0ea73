/*
 * Wraps a list control for device nodes: SelectObject hands the objects to the XAML bindings as
 * DataContext, and value changes from the property grid are raised again through
 * PropertyValueChanged with the original sender and arguments.
 */
using System;
using System.Collections.Generic;
using Prisarix.Studio.Forms;

namespace Prisarix.Heating.Nets.GUI;
public partial class HtDeviceNodeListControl
{
    #region Fields

    public EventHandler? PropertyValueChanged;

    #endregion

    #region Constructors

    public HtDeviceNodeListControl()
    {
        InitializeComponent();
    }

    #endregion

    #region Methods

    public void SelectObject(List<object> objs)
    {
        DataContext = objs;
    }

    private void OnPropertyValueChanged(object s, PropertyGridValueChangedEventArgs e)
    {
        PropertyValueChanged?.Invoke(s, e);
    }

    #endregion
}
