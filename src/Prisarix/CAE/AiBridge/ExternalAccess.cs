/*
 * Switches the pipe bridge and the relay together and records the user's choice in the access
 * store. The _turn counter lets a background relay start update Relay only if no switch happened
 * after it. TurnOn waits for the relay on the caller's thread. TurnOnAsync and RestoreAtStart run
 * the relay start on a pool thread and finish on the caller's dispatcher.
 */
using Prisarix.Acad;
using Prisarix.CAE.AiBridge.Channel;
using Prisarix.CAE.AiBridge.Localization;
using Prisarix.CAE.AiBridge.Relay;
using Prisarix.Platform.Localization;
using Prisarix.Utils;
using System;
using System.Threading.Tasks;
using System.Windows.Threading;

namespace Prisarix.CAE.AiBridge
{
    /// <summary>
    /// Turns the bridge and its relay on and off and keeps the choice for the next session. The choice is saved first, so it is kept even when the relay start does not finish. The relay starts off the UI thread. Its result is applied on the dispatcher only if nothing was turned on or off in the meantime.
    /// </summary>
    [Component]
    public sealed class ExternalAccess : IExternalAccess
    {
        private readonly IAiBridge _bridge;
        private readonly IHttpRelayLauncher _relay;
        private readonly IAiAccessStore _access;
        private readonly IAcadArxService _arxService;
        /// <summary>
        /// Raised by TurnOn, TurnOff and every background start. A background start keeps the value
        /// it took and compares it in Finish.
        /// </summary>
        private int _turn;

        public ExternalAccess(IAiBridge bridge, IHttpRelayLauncher relay, IAiAccessStore access, IAcadArxService arxService)
        {
            Guard.ThrowIf.Argument.IsNull(bridge, nameof(bridge));
            Guard.ThrowIf.Argument.IsNull(relay, nameof(relay));
            Guard.ThrowIf.Argument.IsNull(access, nameof(access));
            Guard.ThrowIf.Argument.IsNull(arxService, nameof(arxService));

            _bridge = bridge;
            _relay = relay;
            _access = access;
            _arxService = arxService;
        }

        public bool IsOn => _bridge.IsRunning;

        public RelayRunning? Relay { get; private set; }

        public event EventHandler? Changed;

        public HttpRelayStart? TurnOn()
        {
            SaveExternal(true);
            _turn++;

            // False means another instance's marker already exists. The caller gets null, and no
            // relay is started.
            if (!_bridge.Start())
            {
                RaiseChanged();
                return null;
            }

            // The launcher runs on this thread, so the call blocks while the relay is copied,
            // started and waited for.
            HttpRelayStart started = _relay.Start();
            Relay = started as RelayRunning;
            RaiseChanged();
            return started;
        }

        /// <summary>
        /// The counter is raised inside StartRelayInBackground. Changed fires now for the bridge,
        /// and again only if the relay result is still current.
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
            _turn++;

            _bridge.Stop();
            Relay = null;

            RaiseChanged();
        }

        public void RestoreAtStart()
        {
            if (!_access.Current.External)
                return;

            if (!_bridge.Start())
            {
                Write(AiBridgeLocalizationDictionary.МостДляИИУжеВключёнВДругомОкне.GetLocalizedString());
                return;
            }
            RaiseChanged();

            // The continuation asks to run on the thread that completes the task, which is the
            // dispatcher in Finish. Outcome turns a fault into a console message.
            StartRelayInBackground().ContinueWith(started => Write(Outcome(started)), TaskContinuationOptions.ExecuteSynchronously);
        }

        private Task<HttpRelayStart?> StartRelayInBackground()
        {
            // Example: this start takes 3, then TurnOff raises the counter to 4 before the relay
            // answers. Finish sees 3 != 4 and leaves Relay null, but still hands the result to the
            // caller.
            int turn = ++_turn;
            // Captured on the calling thread, so Finish, the Relay update and the Changed handlers
            // run back on that thread.
            var ui = Dispatcher.CurrentDispatcher;
            var done = new TaskCompletionSource<HttpRelayStart?>();

            Task.Run(_relay.Start).ContinueWith(started => ui.InvokeAsync(() => Finish(turn, started, done)), TaskScheduler.Default);
            return done.Task;
        }

        private void Finish(int turn, Task<HttpRelayStart> started, TaskCompletionSource<HttpRelayStart?> done)
        {
            // A launcher exception is passed to the caller's task whether or not the turn is still
            // current.
            if (started.Exception is { } error)
            {
                done.SetException(error.InnerExceptions);
                return;
            }

            try
            {
                if (turn == _turn)
                {
                    Relay = started.Result as RelayRunning;
                    RaiseChanged();
                }
            }
            catch (Exception ex)
            {
                // An exception from a Changed handler faults the caller's task instead of escaping
                // the dispatcher callback.
                done.SetException(ex);
                return;
            }

            done.SetResult(started.Result);
        }

        /// <summary>
        /// The with expression copies the stored access with only External changed, so the other
        /// fields are saved unchanged.
        /// </summary>
        private void SaveExternal(bool external) => _access.Save(_access.Current with { External = external });

        private void RaiseChanged() => Changed?.Invoke(this, EventArgs.Empty);

        private static string Outcome(Task<HttpRelayStart?> started)
        {
            // SetException wraps the launcher's exception in an AggregateException, so its inner
            // exception carries the useful message.
            if (started.Exception is { } error)
                return string.Format(System.Globalization.CultureInfo.CurrentCulture, AiBridgeLocalizationDictionary.АдресДляИИНеОткрылсяИзЗа_0.GetLocalizedString(), error.InnerException?.Message ?? error.Message);

            return started.Result?.Message ?? string.Empty;
        }

        /// <summary>
        /// The leading newline starts the message on its own console line.
        /// </summary>
        private void Write(string message) => _arxService.acadConsoleWrite("\n" + message);
    }
}
