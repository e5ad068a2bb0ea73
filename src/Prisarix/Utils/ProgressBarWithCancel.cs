using System;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Prisarix.Platform.Localization;

namespace Prisarix.Utils
{
    /// <summary>
    /// A modal window that runs a long job off the UI thread and shows a running bar with a
    /// cancel button. The job starts when the window is shown and gets a token that the cancel
    /// button (or closing the window) cancels; the window closes by itself when the job returns.
    /// </summary>
    public sealed class ProgressBarWithCancel : Window
    {
        private readonly Action<CancellationToken> _work;
        private readonly CancellationTokenSource _cancellation = new CancellationTokenSource();
        private readonly Button _cancelButton;
        private Task? _running;

        /// <param name="work">The job; it should return soon after its token is cancelled.</param>
        /// <param name="title">The window's title: what the job does.</param>
        public ProgressBarWithCancel(Action<CancellationToken> work, string title)
        {
            Guard.ThrowIf.Argument.IsNull(work, nameof(work));

            _work = work;

            Title = title ?? string.Empty;
            Width = 380;
            SizeToContent = SizeToContent.Height;
            ResizeMode = ResizeMode.NoResize;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            ShowInTaskbar = false;

            var progressBar = new ProgressBar { IsIndeterminate = true, Height = 18, Margin = new Thickness(12, 12, 12, 6) };
            _cancelButton = new Button
            {
                Content = PlatformLocalizationDictionary.Cancel.GetLocalizedString(),
                IsCancel = true,
                MinWidth = 90,
                Margin = new Thickness(12, 6, 12, 12),
                HorizontalAlignment = HorizontalAlignment.Right,
            };
            _cancelButton.Click += (_, _) => Cancel();

            var panel = new StackPanel();
            panel.Children.Add(progressBar);
            panel.Children.Add(_cancelButton);
            Content = panel;

            ContentRendered += OnContentRendered;
        }

        /// <summary>
        /// The user cancelled the job (by the button or by closing the window).
        /// </summary>
        public bool IsCancelled => _cancellation.IsCancellationRequested;

        /// <summary>
        /// What the job threw, or null when it returned.
        /// </summary>
        public Exception? Error { get; private set; }

        /// <summary>
        /// Starts the job once, when the window is on screen.
        /// </summary>
        private void OnContentRendered(object? sender, EventArgs e)
        {
            if (_running != null)
            {
                return;
            }

            var token = _cancellation.Token;
            _running = Task.Run(() => _work(token), token);
            _running.ContinueWith(Finished, TaskScheduler.FromCurrentSynchronizationContext());
        }

        /// <summary>
        /// Back on the UI thread: keeps the job's error and closes the window; the dialog result
        /// is true only when the job ran to its end without being cancelled.
        /// </summary>
        private void Finished(Task job)
        {
            Error = job.Exception?.GetBaseException();
            if (!IsLoaded)
            {
                return;
            }

            try
            {
                DialogResult = job.Status == TaskStatus.RanToCompletion && !IsCancelled;
            }
            catch (InvalidOperationException)
            {
                // The window was not shown as a dialog.
                Close();
            }
        }

        /// <summary>
        /// Asks the job to stop; the window stays until the job returns.
        /// </summary>
        private void Cancel()
        {
            _cancelButton.IsEnabled = false;
            _cancellation.Cancel();
        }

        /// <inheritdoc/>
        protected override void OnClosing(CancelEventArgs e)
        {
            // Closing while the job runs cancels it and waits for it to return.
            if (_running is { IsCompleted: false })
            {
                e.Cancel = true;
                Cancel();
                return;
            }

            base.OnClosing(e);
        }
    }
}
