/*
 * Binds the explode dialog to an ExplodeParameters object. Each bindable property reads and writes
 * the wrapped parameters directly and then raises PropertyChanged for itself. The ChooseFile
 * command opens a file dialog filtered to .dwg and stores the chosen path through the Path
 * property, so the view updates as well.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Input;
using Prisarix.CAE.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Platform.UI;
using Prisarix.Platform.UI.Commands;
using Prisarix.Utils;

namespace Prisarix.CAE.Module.DwgExploder;

internal sealed class ExplodeParametersViewModel : INotifyPropertyChanged
{
    private ExplodeParameters? _explodeParameters;
    private readonly IFileDialogService _fileDialog;

    public ExplodeParametersViewModel(IFileDialogService fileDialog, ExplodeParameters explodeParameters)
    {
        _fileDialog = fileDialog;

        // Options offered in the dialog's list, in display order.
        Parameters = new ObservableCollection<ExplodeObjects>
        {
            ExplodeObjects.All,
            ExplodeObjects.Model,
            ExplodeObjects.ModelAndDecoration,
        };

        // Assigned before the command is created; the setter raises change notifications for the
        // three wrapped properties.
        ExplodeParameters = explodeParameters;
        ChooseFile = new UiCommand(SelectFile);
    }

    private void SelectFile(object? obj)
    {
        // The file name of the current path is offered as the default name; a null path gives a
        // null name here.
        var path = _fileDialog.Show(System.IO.Path.GetFileName(ExplodeParameters.Path)!, ".dwg", CaeProjectLocalizationDictionary.ФайлыDwg__dwg____dwg.GetLocalizedString());
        // A null result from the dialog leaves the current path unchanged.
        if (path == null)
        {
            return;
        }
        Path = path;
    }

    /// <summary>
    /// Throws when read before assignment; the constructor assigns it, so reads after construction
    /// succeed.
    /// </summary>
    private ExplodeParameters ExplodeParameters
    {
        get => _explodeParameters ?? throw new NullReferenceException();
        set
        {
            // Replacing the object changes every wrapped value at once, so all three bound
            // properties are notified.
            _explodeParameters = value;
            OnPropertyChanged(nameof(SelectedExplodeObjects));
            OnPropertyChanged(nameof(IsOpenFile));
            OnPropertyChanged(nameof(Path));
        }
    }

    public ExplodeObjects SelectedExplodeObjects
    {
        get => ExplodeParameters.ExplodeObjects;
        set
        {
            ExplodeParameters.ExplodeObjects = value;
            OnPropertyChanged(nameof(SelectedExplodeObjects));
        }
    }

    public ObservableCollection<ExplodeObjects> Parameters { get; set; }

    public bool IsOpenFile
    {
        get => ExplodeParameters.IsOpenFile;
        set
        {
            ExplodeParameters.IsOpenFile = value;
            OnPropertyChanged(nameof(IsOpenFile));
        }
    }

    public string? Path
    {
        get => ExplodeParameters.Path;
        set
        {
            ExplodeParameters.Path = value;
            OnPropertyChanged(nameof(Path));
        }
    }

    public ICommand ChooseFile { get; }

    public event PropertyChangedEventHandler? PropertyChanged;

    private void OnPropertyChanged(string propertyName)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
