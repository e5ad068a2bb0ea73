/*
 * View model that exposes the image list of a ProjectionImages model for binding and raises
 * PropertyChanged when that list is replaced.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Media;

namespace Prisarix.Graphic.Db.ProjectionTest;

public sealed class ProjectionWindowViewModel : INotifyPropertyChanged
{
    private readonly ProjectionImages _model;

    public ProjectionWindowViewModel(ProjectionImages model)
    {
        // The model is required, since both the getter and setter of Images go straight to it.
        Guard.ThrowIf.Argument.IsNull(model, nameof(model));
        _model = model;
    }

    public event PropertyChangedEventHandler PropertyChanged;

    private void OnPropertyChanged([CallerMemberName] string propertyName = null) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

    public IReadOnlyList<ImageSource> Images
    {
        get => _model.Images;
        set
        {
            // The model is updated before notification, so handlers reading Images get the new
            // list.
            _model.Images = value;
            OnPropertyChanged(nameof(Images));
        }
    }
}
