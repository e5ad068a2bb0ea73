/*
 * Backs the combo box in GxEditor. The constructor fills GxList once with one GxGroupViewModel per
 * group of the resolved container. Value maps between that list and the edited property: reading
 * it returns the entry whose group is the same instance as the object inside the property's
 * current ObjectTypeDescriptor value. Setting it writes the chosen group, or null, straight back
 * to the PropertyViewModel.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using Prisarix.ObjectLib.ESN.Gx;
using Prisarix.Reflection;
using Prisarix.Studio.WPF.PropertyGrid;
using Prisarix.Utils;

namespace Prisarix.Electrica.ElAppAddIn.GxSettings;

/// <summary>
/// ViewModel для <see cref="GxEditor"/>
/// </summary>
public class GxComboboxViewModel : INotifyPropertyChanged
{
    private PropertyViewModel PropertyVm { get; }

    /// <inheritdoc />
    public GxComboboxViewModel(PropertyViewModel propertyVm)
    {
        PropertyVm = propertyVm;

        var container = CwPlatform.ResolveNotNull<IGxContainerProvider>().GetContainer();
        container.GxlList.ForEach(gx => { GxList.Add(new GxGroupViewModel(gx)); });
    }

    /// <summary>
    /// Коллекция ГЖ
    /// </summary>
    public ObservableCollection<GxGroupViewModel> GxList { get; } = new();


    /// <summary>
    /// Текущий выбранный ГЖ
    /// </summary>
    public GxGroupViewModel? Value
    {
        // Yields null when no entry matches, for example when the property value is not an
        // ObjectTypeDescriptor or holds a group that is not in the container list.
        get => GxList.FirstOrDefault(IsSuitableGx);
        set => PropertyVm.Value = value?.Group;
    }

    private bool IsSuitableGx(GxGroupViewModel gxvm)
    {
        if (PropertyVm == null)
            return false;
        var pro = PropertyVm.Property.GetValue(PropertyVm.Instance) as ObjectTypeDescriptor;
        return pro != null && ReferenceEquals(gxvm.Group, pro.Object);
    }

    /// <inheritdoc />
    public event PropertyChangedEventHandler? PropertyChanged;

    /// <summary>Вызывает PropertyChanged</summary>
    protected virtual void OnPropertyChanged([CallerMemberName] string? propertyName = null)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
