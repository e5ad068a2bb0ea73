/*
 * Holds the progress label text for binding. Every set of LabelText, even to the same value,
 * raises PropertyChanged with the name supplied by CallerMemberName.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Prisarix.CAE.RoomsAndFloors.RevitRoomImport.ProgressWindow;

public sealed class ProgressWindowViewModel: INotifyPropertyChanged
{
    /// <summary>
    /// Starts empty rather than null.
    /// </summary>
    private string _labelText = string.Empty;
    
    public string LabelText
    {
        get => _labelText;
        set
        {
            _labelText = value;
            OnPropertyChanged();
        }
    }
    
    public event PropertyChangedEventHandler PropertyChanged;
    
    private void OnPropertyChanged([CallerMemberName] string propertyName = null)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
