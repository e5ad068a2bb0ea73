using System.ComponentModel;
using Prisarix.Studio.Forms;
using Prisarix.Platform.Localization;
using Prisarix;
using System.Text;

namespace Prisarix.Studio.Forms;
class UppFormMultiModel : INotifyPropertyChanged {
    private readonly string _objCountStr = LocalizationManager.Localize(PlatformLocalizationDictionary.ObjectCount);
    private int _objCount;
    private string _title;

    public int ObjCount {
        get => _objCount;
        set {
            _objCount = value;
            StringBuilder builder = new StringBuilder();
            // A page with a caption shows it before the count, e.g. "Caption - Objects: 5".
            if (!string.IsNullOrEmpty(Caption)) {
                builder.Append(Caption);
                builder.Append(" - ");
            }
            builder.Append(_objCountStr);
            builder.Append(": ");
            builder.Append(_objCount);
            // Only Title raises a change notification, so the bound window title updates whenever
            // the count is set. For example, 5 gives the localized label followed by ": 5".
            Title = builder.ToString(); 
        }
    }

    /// <summary>
    /// The page's own caption, shown before the object count; none by default.
    /// </summary>
    public string Caption { get; set; }

    public string Title {
        get => _title;
        set {
            _title = value;
            // The notification fires on every set, even when the value is unchanged.
            OnPropertyChanged(nameof(Title));
        }
    }
        
    public event PropertyChangedEventHandler PropertyChanged;
    public void OnPropertyChanged(string property) {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(property));
    }
}
