/*
 * Holds the Gx groups shown in the settings UI as GxGroupViewModel wrappers, copied from the
 * container's list in the constructor. The add and delete commands change the container first and
 * then the observable list, which keeps the two in step and updates bound views. A newly added
 * group becomes the selection. Deletion acts on the selection, and each change of the selection is
 * announced through PropertyChanged.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using JetBrains.Annotations;
using Prisarix.Electrica.Calc.Localization;
using Prisarix.ObjectLib.ESN.Gx;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Platform.UI.Commands;
using Prisarix.Studio.Localization;

namespace Prisarix.Electrica.ElAppAddIn.GxSettings;

public class GxSettingsViewModel : INotifyPropertyChanged
{
    public IList<GxGroupViewModel> GxList { get; } = new ObservableCollection<GxGroupViewModel>();

    private readonly IGxlContainer _gxlContainer;
    private readonly IMessageBox _messageBox;

    public GxSettingsViewModel(IGxContainerProvider gxlContainerProvider, IMessageBox messageBox)
    {
        _gxlContainer = gxlContainerProvider.GetContainer();
        _messageBox = messageBox;
        // The list is copied only once, so groups later added to the container directly are not
        // shown here.
        _gxlContainer.GxlList.ForEach(gx =>
        {
            GxList.Add(new GxGroupViewModel(gx));
        });

        AddGxCommand = new UiCommand(AddGroup);
        DeleteGxCommand = new UiCommand(DeleteGroup);
    }

    private void AddGroup(object obj)
    {
        var gx = new GxGroupViewModel(_gxlContainer.AddGxlGroup());
        GxList.Add(gx);
        SelectedGx = gx;
    }

    private void DeleteGroup(object obj)
    {
        // Deleting with nothing selected does nothing.
        if (SelectedGx == null)
        {
            return;
        }

        // The group is deleted only if the user answers Yes to a confirmation that shows its name.
        if (_messageBox.Show(
                string.Format(
                    ElectricaCalcLocalizationDictionary.RemovingGx.GetLocalizedString<ElectricaCalcLocalizationDictionary>(),
                    SelectedGx.Group.Name),
                ElectricaCalcLocalizationDictionary.AttentionGx
                    .GetLocalizedString<ElectricaCalcLocalizationDictionary>(),
                MessageBoxButton.YesNo) == DialogResult.Yes)
        {
            _gxlContainer.DeleteGxlGroup(SelectedGx.Group);
            GxList.Remove(SelectedGx);
        }
    }

    private GxGroupViewModel _selectedGx;

    public GxGroupViewModel SelectedGx
    {
        get { return _selectedGx; }
        set
        {
            // PropertyChanged is raised on every set, even when the value is unchanged.
            _selectedGx = value;
            OnPropertyChanged("SelectedGx");
        }
    }


    public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

    private void OnPropertyChanged(string propertyName)
    {
        PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
    }

    public UiCommand AddGxCommand { get; }
    public UiCommand DeleteGxCommand { get; }
}
