/*
 * Holds a CAD thread in a nested dispatcher loop while a task runs, showing a status window if the
 * wait lasts past 300 ms. BlockThread creates the window, starts the timer and pushes the frame;
 * the timer tick ends the frame and shows the window, while Interrupt either ends the frame before
 * the tick or closes the shown window. A lock guards the interrupted flag and the hand-off between
 * these paths.
 */
using System;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using Prisarix.Platform;
using Prisarix.Platform.FormExtension;
using Prisarix.Platform.Localization;
using Prisarix.Utils;

namespace Prisarix.CAE.Evos.CadTaskClassic;

/// <summary>
/// Класс для реализации задержек в Cad-потоке
/// </summary>
public sealed class ProgressBarThreadBlocker : IThreadBlocker
{
    private const int ShowProgressBarDelayInMilliseconds = 300;

    /// <summary>
    /// Положение диалоговых окон
    /// </summary>
    private readonly IDialogStack _dialogStack;

    private readonly object _syncRoot = new();

    /// <summary>
    /// Dispatcher потока с диалогом
    /// </summary>
    private readonly Dispatcher _dispatcher;

    /// <summary>
    /// Диалог с задачей
    /// </summary>
    private Window? _currentWindow;

    private bool _interrupted;
    private readonly DispatcherTimer _timer;
    private readonly DispatcherFrame _dispatcherFrame;

    public ProgressBarThreadBlocker(IDialogStack dialogStack)
    {
        Guard.ThrowIf.Argument.IsNull(dialogStack);

        _dialogStack = dialogStack;
        _timer = new DispatcherTimer
        {
            Interval = TimeSpan.FromMilliseconds(ShowProgressBarDelayInMilliseconds)
        };
        _timer.Tick += (_, _) =>
        {
            ShowProgressBar();
        };

        // The thread that builds the blocker must have a dispatcher; Interrupt later closes the
        // window through it.
        _dispatcher = Dispatcher.FromThread(Thread.CurrentThread) ??
            throw new InvalidOperationException("Cad task started from non-Cad thread");

        _dispatcherFrame = new DispatcherFrame();
    }

    /// <inheritdoc />
    public void Interrupt()
    {
        lock (_syncRoot)
        {
            _interrupted = true;
            if (_timer.IsEnabled)
            {
                ExitFrame();
                return;
            }

            if (_currentWindow != null)
            {
                _dispatcher.Invoke(_currentWindow.Close);
            }
        }
    }

    public void BlockThread(CancellationTokenSource tokenSource)
    {
        lock (_syncRoot)
        {
            // The flag is never reset, so after one Interrupt every later BlockThread returns at
            // once.
            if (_interrupted)
            {
                return;
            }

            _currentWindow = new CadTaskStatusWindow(tokenSource,
                PlatformLocalizationDictionary.WaitOrInterruptTask.GetLocalizedString() + "...");
            _timer.Start();
            _dispatcherFrame.Continue = true;
        }

        // Pushed outside the lock so the timer tick and Interrupt can take it while this thread
        // pumps messages.
        Dispatcher.PushFrame(_dispatcherFrame);
    }

    private void ShowProgressBar()
    {
        lock (_syncRoot)
        {
            if (_interrupted)
            {
                return;
            }

            ExitFrame();
        }

        if (_currentWindow != null)
        {
            _currentWindow.ShowDialogOnOwner(_dialogStack);
        }

        // Cleared once the window call returns, so a later Interrupt doesn't close it again.
        _currentWindow = null;
    }

    private void ExitFrame()
    {
        _timer.Stop();
        _dispatcherFrame.Continue = false;
    }
}
