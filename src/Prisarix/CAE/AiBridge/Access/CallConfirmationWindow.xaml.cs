/*
 * Shows the confirmation dialog bound to its view model. A one-second dispatcher timer drives the
 * countdown only while the window is loaded, and the window closes itself when the view model
 * requests it.
 */
using System;
using System.Windows;
using System.Windows.Threading;

namespace Prisarix.CAE.AiBridge.Access;

public sealed partial class CallConfirmationWindow : Window
{
    /// <summary>
    /// The error flag makes any use of this constructor outside that test fail to compile.
    /// </summary>
    [Obsolete("Только для AutoTestWindowHasMinSize", true)]
    public CallConfirmationWindow() => InitializeComponent();

    public CallConfirmationWindow(CallConfirmationViewModel viewModel)
    {
        _ = Guard.ThrowIf.Argument.IsNull(viewModel);
        InitializeComponent();
        DataContext = viewModel;
        var timer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(1) };
        timer.Tick += (_, _) => viewModel.Tick();
        viewModel.CloseRequested += (_, _) => Close();
        Loaded += (_, _) => timer.Start();
        Closed += (_, _) => timer.Stop();
    }
}
