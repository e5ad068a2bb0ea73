using Prisarix.CAE.AiBridge.Channel;
using Prisarix.CAE.AiBridge.Contract;
using Prisarix.Scaffolding;
using Prisarix.Utils;
using System.Threading;
using System.Windows.Threading;

namespace Prisarix.CAE.AiBridge
{
    /// <summary>
    /// Owns the running pipe server and its named marker. <see cref="Start"/> does nothing when the server already runs. It returns false when the marker exists already, because then the bridge is on elsewhere. Requests are handled on the dispatcher of the thread that called <see cref="Start"/>.
    /// </summary>
    [Component]
    public sealed class AiBridgeHost : Disposable, IAiBridge
    {
        private readonly IBridgeHandler _handler;
        private readonly ICallConfirmation _confirmation;
        private readonly IBridgeAddress _address;
        private readonly IBridgeLogs _logs;
        private PipeBridgeServer? _server;
        private EventWaitHandle? _marker;

        public AiBridgeHost(IBridgeHandler handler, ICallConfirmation confirmation, IBridgeAddress address, IBridgeLogs logs)
        {
            Guard.ThrowIf.Argument.IsNull(handler, nameof(handler));
            Guard.ThrowIf.Argument.IsNull(confirmation, nameof(confirmation));
            Guard.ThrowIf.Argument.IsNull(address, nameof(address));
            Guard.ThrowIf.Argument.IsNull(logs, nameof(logs));

            _handler = handler;
            _confirmation = confirmation;
            _address = address;
            _logs = logs;
        }

        public bool IsRunning => _server is not null;

        public bool Start()
        {
            if (_server is not null)
                return true;

            // The named marker is created before the server, so a second instance in the same
            // session sees created as false and backs off without opening the pipe.
            var marker = new EventWaitHandle(false, EventResetMode.ManualReset, _address.MarkerName, out bool created);
            if (!created)
            {
                // The handle opened onto the other instance's marker is released at once, so this
                // instance never keeps that marker alive.
                marker.Dispose();
                return false;
            }

            // The dispatcher is captured on the calling thread, so every request runs on that
            // thread whatever thread the pipe server reads on.
            var queue = new DispatcherUiQueue(Dispatcher.CurrentDispatcher);
            _marker = marker;
            _server = new PipeBridgeServer(_address.PipeName, request => queue.RunAsync(() => _handler.Handle(request, _confirmation)), _logs.Error);
            return true;
        }

        public void Stop()
        {
            // The server is disposed before the marker, so the marker stays until the pipe is
            // closed and no second instance can start while this one still serves.
            _server?.Dispose();
            _server = null;
            _marker?.Dispose();
            _marker = null;
        }

        protected override void FreeManagedResources() => Stop();
    }
}
