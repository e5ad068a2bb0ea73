/*
 * Declares a progress value and a message whose changes are announced through
 * INotifyPropertyChanged.
 */
using System.ComponentModel;

namespace Prisarix.RbimExchange.Import.ProgressWindow
{
    public interface IProgressBar : INotifyPropertyChanged
    {
        int Value { get; set; }
        string Message { get; set; }
    }
}
