/*
 * WPF progress window bound to the view model. Its cancel button cancels the supplied token
 * source, and each Updated event briefly pumps the dispatcher so the window can redraw during long
 * work.
 */
using System;
using System.Threading;
using System.Windows;
using System.Windows.Threading;

namespace Prisarix.RbimExchange.Import.ProgressWindow
{
    /// <summary>
    /// Interaction logic for ProgressWindow.xaml
    /// </summary>
    public sealed partial class ProgressWindow
    {
        private readonly CancellationTokenSource _tokenSource;

        public ProgressWindow(ProgressWindowViewModel viewModel, CancellationTokenSource tokenSource)
        {
            Guard.ThrowIf.Argument.IsNull(viewModel, nameof(viewModel));
            Guard.ThrowIf.Argument.IsNull(tokenSource, nameof(tokenSource));

            _tokenSource = tokenSource;

            viewModel.Updated += OnUpdated;

            DataContext = viewModel;

            InitializeComponent();
        }

        private void CancelButtonOnClick(object sender, RoutedEventArgs e)
        {
            _tokenSource.Cancel();
        }

        private void OnUpdated(object sender, EventArgs args)
        {
            var dispatcher = Dispatcher;
            Guard.ThrowIf.Variable.IsNull(dispatcher, "dispatcher");

            // An empty Background-priority Invoke returns only after the dispatcher has processed
            // queued higher-priority work, such as bindings and rendering.
            dispatcher.Invoke(DispatcherPriority.Background, new Action(() => { }));
        }
    }
}
