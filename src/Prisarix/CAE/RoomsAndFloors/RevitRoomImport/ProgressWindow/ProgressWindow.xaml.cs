/*
 * Code-behind of a progress window. It sets the given view model as its data context and cancels
 * the caller's token source when Cancel is clicked, so running work that watches that token can
 * stop.
 */
using System.Windows;

namespace Prisarix.CAE.RoomsAndFloors.RevitRoomImport.ProgressWindow;

using System.Threading;

/// <summary>
/// Логика взаимодействия для ProgressWindow.xaml
/// </summary>
public sealed partial class ProgressWindow
{
    private readonly CancellationTokenSource _tokenSource;

    public ProgressWindow(ProgressWindowViewModel viewModel, CancellationTokenSource
        tokenSource)
    {
        Guard.ThrowIf.Argument.IsNull(viewModel);
        Guard.ThrowIf.Argument.IsNull(tokenSource);
        _tokenSource = tokenSource;
        DataContext = viewModel;
        InitializeComponent();
    }

    private void CancelButtonOnClick(object sender, RoutedEventArgs e)
    {
        _tokenSource.Cancel();
    }
}
