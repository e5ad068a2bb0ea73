/*
 * The export dialog's data context holds no state; it only raises PropertyChanged for whatever
 * property name the caller passes.
 */
using CadLibTools.BimModel;
using System.ComponentModel;

namespace CadLibTools.CadLibSettings
{
    internal sealed class CadLibExportFormModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        public void OnPropertyChanged(string property)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(property));
        }
    }
}
