using System;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Forms;

namespace Prisarix.Platform.UI.ProgressBar;

/// <summary>
/// Создает показ прогресса длительной операции.
/// </summary>
public static class ProgressShowerCreator
{
    /// <summary>
    /// Прогресс операции, которая выполняется в вызывающем потоке.
    /// </summary>
    public static IProgressShower CreateSynchronousInstance(ProgressBarOptions options)
    {
        return new SynchronousProgressShower(options ?? new ProgressBarOptions());
    }

    /// <summary>
    /// Прогресс операции с заголовком и числом шагов, которая выполняется в вызывающем потоке.
    /// </summary>
    public static IProgressShower CreateInstance(string headerText, int maximum)
    {
        return CreateSynchronousInstance(new ProgressBarOptions { HeaderText = headerText ?? string.Empty, ProgressMaximum = maximum });
    }

    /// <summary>
    /// Выполняет работу в вызывающем потоке. Пока она идет, открыто окно прогресса; его
    /// обновление прокачивает очередь диспетчера каждые <see cref="ProgressBarOptions.ProgressStep"/>
    /// процентов. Отмена из окна (если разрешена) отменяет токен работы. Без диспетчера с
    /// вложенными кадрами (вне потока интерфейса) окно не показывается.
    /// </summary>
    internal sealed class SynchronousProgressShower : ProgressShowerBase, IProgressShower
    {
        private readonly ProgressBarOptions _options;

        public SynchronousProgressShower(ProgressBarOptions options)
        {
            _options = options;
        }

        /// <summary>
        /// Возвращает false, если работа отменена.
        /// </summary>
        public bool Start(Action<IProgressState> work)
        {
            if (work == null)
            {
                throw new ArgumentNullException(nameof(work));
            }

            using var cancellation = new CancellationTokenSource();
            var window = System.Windows.Application.Current != null && CanRunNestedFrame() ? CreateWindow(cancellation) : null;
            var state = new State(_options, cancellation.Token, window);
            try
            {
                if (window != null)
                {
                    ShowWindow(window);
                }

                work(state);
            }
            finally
            {
                if (window != null)
                {
                    CloseWindow(window);
                }
            }

            return !cancellation.IsCancellationRequested;
        }

        // The window's members are reached only in methods of their own, which run only when a WPF application is
        // there: where WPF is a stand-in without them (Mono), Start still compiles and runs the work.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void ShowWindow(ProgressWindow window)
        {
            window.Show();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void CloseWindow(ProgressWindow window)
        {
            window.Close();
        }

        private ProgressWindow CreateWindow(CancellationTokenSource cancellation)
        {
            var window = new ProgressWindow(_options.CanCancel) { Title = _options.HeaderText };
            window.CancelRequested += (_, _) => cancellation.Cancel();
            return window;
        }

        private sealed class State : IProgressState
        {
            private readonly ProgressBarOptions _options;
            private readonly ProgressWindow _window;
            private int _progressValue;
            private int _lastShownPercent = -1;
            private string _progressText = string.Empty;
            private string _header;

            public State(ProgressBarOptions options, CancellationToken token, ProgressWindow window)
            {
                _options = options;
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
                    var percent = ProgressMaximum <= 0 ? 0 : (int)(100.0 * value / ProgressMaximum);
                    if (_lastShownPercent < 0 || Math.Abs(percent - _lastShownPercent) >= _options.ProgressStep || value >= ProgressMaximum)
                    {
                        _lastShownPercent = percent;
                        Refresh();
                    }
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
                if (_window == null)
                {
                    return;
                }

                RefreshWindow();
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            private void RefreshWindow()
            {
                _window.Show(_header, _progressText, _progressValue, ProgressMaximum);
                _window.Dispatcher.Invoke(() => { }, DispatcherPriority.Background);
            }
        }

        /// <summary>
        /// Окно прогресса: заголовок, текст шага, полоса и, если можно, кнопка отмены.
        /// </summary>
        internal sealed class ProgressWindow : Window
        {
            private readonly TextBlock _header = new TextBlock { FontWeight = FontWeights.Bold, Margin = new Thickness(0, 0, 0, 4) };
            private readonly TextBlock _text = new TextBlock { Margin = new Thickness(0, 0, 0, 4), TextTrimming = TextTrimming.CharacterEllipsis };
            private readonly System.Windows.Controls.ProgressBar _bar = new System.Windows.Controls.ProgressBar { Height = 16 };

            public ProgressWindow(bool canCancel)
            {
                Width = 420;
                SizeToContent = SizeToContent.Height;
                ResizeMode = ResizeMode.NoResize;
                WindowStartupLocation = WindowStartupLocation.CenterScreen;
                ShowInTaskbar = false;
                Topmost = true;

                var panel = new StackPanel { Margin = new Thickness(10) };
                panel.Children.Add(_header);
                panel.Children.Add(_text);
                panel.Children.Add(_bar);
                if (canCancel)
                {
                    var cancel = new Button { Content = PlatformLocalizationDictionary.Отмена.GetLocalizedString(), HorizontalAlignment = HorizontalAlignment.Right, Margin = new Thickness(0, 8, 0, 0), Padding = new Thickness(12, 2, 12, 2) };
                    cancel.Click += (_, _) =>
                    {
                        cancel.IsEnabled = false;
                        CancelRequested?.Invoke(this, EventArgs.Empty);
                    };
                    panel.Children.Add(cancel);
                }

                Content = panel;
            }

            public event EventHandler CancelRequested;

            public void Show(string header, string text, int value, int maximum)
            {
                _header.Text = header ?? string.Empty;
                _text.Text = text ?? string.Empty;
                _bar.Maximum = maximum > 0 ? maximum : 1;
                _bar.Value = Math.Max(0, Math.Min(value, _bar.Maximum));
            }
        }
    }
}
