/*
 * A WPF window that shows a device image and lets the user pick a choke position. Checking any of
 * the four check boxes stores the matching ChokeType and closes the window at once, so the caller
 * reads ChokeType after the window closes. IsHorizontal is fixed at construction and IsVertical is
 * always its opposite. RadiatorImage raises PropertyChanged only when its private setter runs.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;
using ChokeType = Prisarix.Heating.Nets.Radiators.ChokeType;

namespace Prisarix.Heating.Nets.PipeSettings;

public partial class SettingsChokesSelectionWindow : INotifyPropertyChanged
{
    private ImageSource _radiatorImage;

    /// <summary>
    /// With this constructor IsHorizontal stays false, so IsVertical is true, and the image stays
    /// null.
    /// </summary>
    public SettingsChokesSelectionWindow()
    {
        InitializeComponent();
    }

    public SettingsChokesSelectionWindow(ImageSource deviceImage, bool isHorizontal)
    {
        InitializeComponent();
        // Assigns the backing field and bypasses the private setter, so no PropertyChanged is
        // raised for the initial image.
        _radiatorImage = deviceImage;
        IsHorizontal = isHorizontal;
    }

    public bool IsHorizontal { get; }

    public bool IsVertical => !IsHorizontal;

    public ImageSource RadiatorImage
    {
        get => _radiatorImage;
        private set
        {
            _radiatorImage = value;
            NotifyPropertyChanged("RadiatorImage");
        }
    }

    /// <summary>
    /// If the window is closed without checking a box, this keeps the default value of ChokeType.
    /// </summary>
    public ChokeType ChokeType { get; private set; }

    protected void NotifyPropertyChanged(string name)
    {
        PropertyChanged?.Invoke(this, new(name));
    }

    /// <summary>
    /// The four handlers differ only in the enum value they store; each one ends the dialog by
    /// calling Close.
    /// </summary>
    private void LeftChokeCheckBox_Checked(object sender, RoutedEventArgs e)
    {
        ChokeType = ChokeType.Left;
        Close();
    }

    private void RightChokeCheckBox_Checked(object sender, RoutedEventArgs e)
    {
        ChokeType = ChokeType.Right;
        Close();
    }

    private void UpChokeCheckBox_Checked(object sender, RoutedEventArgs e)
    {
        ChokeType = ChokeType.Top;
        Close();
    }

    private void BottomChokeCheckBox_Checked(object sender, RoutedEventArgs e)
    {
        ChokeType = ChokeType.Bottom;
        Close();
    }

    public event PropertyChangedEventHandler PropertyChanged;
}
