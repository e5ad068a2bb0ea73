using System;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Interop;
using Prisarix.Platform.FormExtension;
using Prisarix.Studio.Forms;
using Prisarix.Utils;
using ProgressWindow = Prisarix.Platform.UI.ProgressBar.ProgressShowerCreator.SynchronousProgressShower.ProgressWindow;

namespace Prisarix.Platform.UI.ProgressBar;

/// <summary>
/// Показы прогресса над текущим окном стека диалогов: в вызывающем потоке
/// (<see cref="CreateSynchronousInstance"/>) или в фоновом потоке под модальным окном прогресса
/// (<see cref="CreateInstance"/>).
/// </summary>
[Component]
public sealed class ProgressShowerFactory : IProgressShowerFactory
{
    private readonly IDialogStack _dialogStack;

    public ProgressShowerFactory(IDialogStack dialogStack)
    {
        _dialogStack = dialogStack;
    }

    /// <inheritdoc />
    public IProgressShower CreateSynchronousInstance(ProgressBarOptions options = null)
    {
        return ProgressShowerCreator.CreateSynchronousInstance(options);
    }

    /// <inheritdoc />
    public IProgressShower CreateInstance(ProgressBarOptions options = null)
    {
        return new BackgroundProgressShower(options ?? new ProgressBarOptions(), _dialogStack);
    }

    /// <summary>
    /// Работа идет в фоновом потоке, пока окно прогресса открыто модально; окно закрывается, когда
    /// работа кончилась. Исключение работы передается вызывающему. Без приложения WPF работа
    /// выполняется в вызывающем потоке.
    /// </summary>
    private sealed class BackgroundProgressShower : IProgressShower
    {
        private readonly ProgressBarOptions _options;
        private readonly IDialogStack _dialogStack;

        public BackgroundProgressShower(ProgressBarOptions options, IDialogStack dialogStack)
        {
            _options = options;
            _dialogStack = dialogStack;
        }

        public bool Start(Action<IProgressState> work)
        {
            if (work == null)
            {
                throw new ArgumentNullException(nameof(work));
            }

            if (System.Windows.Application.Current == null)
            {
                return ProgressShowerCreator.CreateSynchronousInstance(_options).Start(work);
            }

            return StartInWindow(work);
        }

        // The window's members are reached only here, with a WPF application there: where WPF is a stand-in without
        // them (Mono), Start still compiles and runs the work in the calling thread.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool StartInWindow(Action<IProgressState> work)
        {
            using var cancellation = new CancellationTokenSource();
            var window = new ProgressWindow(_options.CanCancel) { Title = _options.HeaderText };
            window.CancelRequested += (_, _) => cancellation.Cancel();
            var state = new State(_options, cancellation.Token, window);
            ExceptionDispatchInfo failure = null;

            window.Loaded += (_, _) =>
            {
                Task.Run(() =>
                {
                    try
                    {
                        work(state);
                    }
                    catch (Exception ex)
                    {
                        failure = ExceptionDispatchInfo.Capture(ex);
                    }
                }).ContinueWith(_ => window.Dispatcher.BeginInvoke(new Action(window.Close)));
            };

            window.ShowDialogOnOwner(_dialogStack);
            failure?.Throw();
            return !cancellation.IsCancellationRequested;
        }

        private sealed class State : IProgressState
        {
            private readonly ProgressWindow _window;
            private int _progressValue;
            private string _progressText = string.Empty;
            private string _header;

            public State(ProgressBarOptions options, CancellationToken token, ProgressWindow window)
            {
                _window = window;
                _header = options.HeaderText;
                ProgressMaximum = options.ProgressMaximum;
                CancellationToken = token;
            }

            public int ProgressValue
            {
                get => _progressValue;
                set
                {
                    _progressValue = value;
                    Refresh();
                }
            }

            public int ProgressMaximum { get; set; }

            public string ProgressText
            {
                get => _progressText;
                set
                {
                    _progressText = value ?? string.Empty;
                    Refresh();
                }
            }

            public string ProgressHeaderText
            {
                get => _header;
                set
                {
                    _header = value ?? string.Empty;
                    Refresh();
                }
            }

            public CancellationToken CancellationToken { get; }

            private void Refresh()
            {
                var header = _header;
                var text = _progressText;
                var value = _progressValue;
                var maximum = ProgressMaximum;
                _window.Dispatcher.BeginInvoke(new Action(() => _window.Show(header, text, value, maximum)));
            }
        }
    }
}
