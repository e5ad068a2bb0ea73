using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;

namespace Prisarix.Platform.UI.ProgressBar;

/// <summary>
/// The work of a progress window with pause and cancel: once the window is shown, the work runs on
/// every item of the data in turn on a background thread. Pause holds it between two items until
/// pressed again; cancel stops it before the next item. When it ends (done or cancelled),
/// <see cref="Done"/> is raised on the window's thread.
/// </summary>
public sealed class ProgressFormWithCancelViewModel<T> : IProgressFormWithCancelViewModel, INotifyPropertyChanged
{
    private readonly Action<T> _work;
    private readonly ReadOnlyCollection<T> _data;
    private readonly ManualResetEventSlim _running = new(true);
    private readonly CancellationTokenSource _cancellation = new();
    private string _progressHeaderText = string.Empty;
    private int _progressValue;
    private volatile bool _isDone;

    public ProgressFormWithCancelViewModel(Action<T> work, ReadOnlyCollection<T> data)
    {
        _work = work ?? throw new ArgumentNullException(nameof(work));
        _data = data ?? throw new ArgumentNullException(nameof(data));
    }

    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// Raised once, on the thread of the window, when the work has ended.
    /// </summary>
    public event EventHandler Done;

    public string ProgressHeaderText
    {
        get => _progressHeaderText;
        set
        {
            _progressHeaderText = value ?? string.Empty;
            OnPropertyChanged(nameof(ProgressHeaderText));
        }
    }

    /// <summary>
    /// How many items are done.
    /// </summary>
    public int ProgressValue => _progressValue;

    /// <summary>
    /// How many items there are.
    /// </summary>
    public int ProgressMaximum => _data.Count;

    public bool IsDone => _isDone;

    /// <summary>
    /// Holds the work between two items, or lets it go on when it is held.
    /// </summary>
    public void Pause()
    {
        if (_running.IsSet)
            _running.Reset();
        else
            _running.Set();
    }

    /// <summary>
    /// Stops the work before its next item (a held work is let go to see it).
    /// </summary>
    public void Cancel()
    {
        _cancellation.Cancel();
        _running.Set();
    }

    /// <summary>
    /// The window's Loaded handler: starts the work.
    /// </summary>
    public void ProgressFormShown(object sender, RoutedEventArgs e)
    {
        var dispatcher = Dispatcher.CurrentDispatcher;
        Task.Run(() =>
        {
            try
            {
                foreach (var item in _data)
                {
                    _running.Wait();
                    if (_cancellation.IsCancellationRequested)
                        break;
                    _work(item);
                    Interlocked.Increment(ref _progressValue);
                    OnPropertyChanged(nameof(ProgressValue));
                }
            }
            finally
            {
                _isDone = true;
                dispatcher.BeginInvoke(new Action(() => Done?.Invoke(this, EventArgs.Empty)));
            }
        });
    }

    private void OnPropertyChanged(string propertyName)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
