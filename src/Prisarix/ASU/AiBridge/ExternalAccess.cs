/*
 * Switches outside access to the assistant on and off: it saves the user's choice, starts or stops
 * the bridge, and launches the HTTP relay either inline or on a worker thread. The relay result is
 * kept in Relay, and Changed is raised after each visible change. A turn counter links each
 * background launch to the latest switch, so a launch that finishes late cannot overwrite newer
 * state.
 */
using Prisarix.Acad;
using Prisarix.ASU.AiBridge.Channel;
using Prisarix.ASU.AiBridge.Localization;
using Prisarix.ASU.AiBridge.Relay;
using Prisarix.Platform.Localization;
using Prisarix.Utils;
using System;
using System.Globalization;
using System.Threading.Tasks;
using Prisarix.CAE.AiBridge;

namespace Prisarix.ASU.AiBridge;

[Component(typeof(IExternalAccess))]
public sealed class ExternalAccess : IExternalAccess
{
    private readonly IAiBridge _bridge;

    private readonly IHttpRelayLauncher _relay;

    private readonly IAiAccessStore _access;

    private readonly IAcadArxService _arxService;

    /// <summary>
    /// Goes up on each TurnOn, TurnOff and background launch. Finish keeps a relay only if its
    /// captured value still matches.
    /// </summary>
    private int _turn;

    public ExternalAccess(IAiBridge bridge, IHttpRelayLauncher relay, IAiAccessStore access, IAcadArxService arxService)
    {
        Guard.ThrowIf.Argument.IsNull(bridge);
        Guard.ThrowIf.Argument.IsNull(relay);
        Guard.ThrowIf.Argument.IsNull(access);
        Guard.ThrowIf.Argument.IsNull(arxService);

        _bridge = bridge;
        _relay = relay;
        _access = access;
        _arxService = arxService;
    }

    public bool IsOn => _bridge.IsRunning;

    public RelayRunning? Relay { get; private set; }

    public event EventHandler? Changed;

    /// <summary>
    /// Включает доступ извне. Сначала сохраняется выбор, затем запускаются мост и ретранслятор.
    /// Если мост не запустился, возвращает <c>null</c>.
    /// </summary>
    public HttpRelayStart? TurnOn()
    {
        // The choice is saved before starting, so it stays on even when the bridge fails to start.
        SaveExternal(true);

        ++_turn;

        if (!_bridge.Start())
        {
            RaiseChanged();
            return null;
        }

        HttpRelayStart started = _relay.Start();
        // Any result that is not RelayRunning leaves Relay null, while the caller still receives
        // the full result.
        Relay = started as RelayRunning;

        RaiseChanged();

        return started;
    }

    /// <summary>
    /// Делает то же, что <see cref="TurnOn"/>, но запускает ретранслятор в фоне.
    /// </summary>
    public Task<HttpRelayStart?> TurnOnAsync()
    {
        SaveExternal(true);

        if (!_bridge.Start())
        {
            RaiseChanged();
            return Task.FromResult<HttpRelayStart?>(null);
        }

        RaiseChanged();

        return StartRelayInBackground();
    }

    public void TurnOff()
    {
        SaveExternal(false);

        ++_turn;

        _bridge.Stop();
        Relay = null;

        RaiseChanged();
    }

    /// <summary>
    /// Восстанавливает доступ извне при запуске, если он был включён. Итог выводится в консоль.
    /// </summary>
    public void RestoreAtStart()
    {
        // Runs only when the saved choice says external access was on.
        if (!_access.Current.External)
        {
            return;
        }

        if (!_bridge.Start())
        {
            Write(AsuAiBridgeLocalizationDictionary.МостДляИИУжеВключёнВДругомОкне.GetLocalizedString());

            return;
        }

        RaiseChanged();

        // The outcome is written to the console from the thread that completes the task, which
        // Finish runs on the window's dispatcher.
        StartRelayInBackground().ContinueWith(
            started => Write(Outcome(started)), TaskContinuationOptions.ExecuteSynchronously);
    }

    /// <summary>
    /// Запускает ретранслятор в фоне. Результат передаётся обратно в поток окна.
    /// </summary>
    private Task<HttpRelayStart?> StartRelayInBackground()
    {
        // Example: a background launch takes turn 3, then TurnOff makes it 4, so Finish sees 3 ≠ 4
        // and leaves Relay null.
        int turn = ++_turn;

        // Must be called on the window thread, because Finish is sent back to this dispatcher to
        // touch _turn, Relay and Changed there.
        System.Windows.Threading.Dispatcher ui = System.Windows.Threading.Dispatcher.CurrentDispatcher;

        TaskCompletionSource<HttpRelayStart?> done = new();

        Task.Run(_relay.Start).ContinueWith(
                started => ui.InvokeAsync(() => Finish(turn, started, done)),
                TaskScheduler.Default);

        return done.Task;
    }

    /// <summary>
    /// Завершает фоновый запуск. Ретранслятор запоминается, только если с тех пор доступ не
    /// включали и не выключали снова.
    /// </summary>
    private void Finish(int turn, Task<HttpRelayStart?> started, TaskCompletionSource<HttpRelayStart?> done)
    {
        // A failed launch leaves Relay unchanged and raises no Changed.
        if (started.Exception is { } failed)
        {
            done.SetException(failed.InnerExceptions);

            return;
        }

        // A throwing Changed handler faults the returned task instead of leaving it unfinished.
        try
        {
            if (turn == _turn)
            {
                Relay = started.Result as RelayRunning;

                RaiseChanged();
            }
        }
        catch (Exception exception)
        {
            done.SetException(exception);

            return;
        }

        // A stale launch still completes the task with its own result.
        done.SetResult(started.Result);
    }

    /// <summary>
    /// Copies the current settings and changes only External.
    /// </summary>
    private void SaveExternal(bool external) =>
        _access.Save(_access.Current with { External = external });

    private void RaiseChanged() => Changed?.Invoke(this, EventArgs.Empty);

    /// <summary>Итог запуска для вывода в консоль.</summary>
    private static string Outcome(Task<HttpRelayStart?> started) => started.Exception is { } failed
        ? string.Format(CultureInfo.CurrentCulture, AsuAiBridgeLocalizationDictionary.АдресДляИИНеОткрылсяИзЗа_0.GetLocalizedString(), failed.InnerException?.Message ?? failed.Message)
        : started.Result?.Message ?? string.Empty;

    /// <summary>
    /// The leading newline puts each message on its own console line.
    /// </summary>
    private void Write(string message) => _arxService.acadConsoleWrite("\n" + message);
}
