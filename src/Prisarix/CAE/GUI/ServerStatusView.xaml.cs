/*
 * Whenever the DataContext becomes a PropertyViewModel, places a ServerStatusViewModel wrapping it
 * on MainRoot. An existing one that already wraps the same property is kept, so its state is
 * preserved and its project request is not repeated.
 */
using System.Windows;
using System.Windows.Controls;
using Prisarix.Studio.WPF.PropertyGrid;

namespace Prisarix.CAE.GUI;

/// <summary>
/// Interaction logic for ServerStatusView.xaml
/// </summary>
public sealed partial class ServerStatusView : UserControl
{
    public ServerStatusView()
    {
        InitializeComponent();
    }

    /// <summary>
    /// DataContext обертки над Property
    /// </summary>
    private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
        Guard.ThrowIf.Argument.IsNull(MainRoot, nameof(MainRoot));

        // Any other value, including null, leaves MainRoot unchanged.
        if (e.NewValue is not PropertyViewModel propertyViewModel)
        {
            return;
        }

        var mainRootViewModel = MainRoot.DataContext as ServerStatusViewModel;
        if (mainRootViewModel == null || mainRootViewModel.PropertyViewModel != propertyViewModel)
        {
            MainRoot.DataContext = new ServerStatusViewModel(propertyViewModel);
        }
    }
}
