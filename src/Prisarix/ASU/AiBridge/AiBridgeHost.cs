/*
 * Lets one host at a time, the holder of a named marker event, run a pipe server. Start claims the
 * marker and opens the server, whose requests run the handler with the call confirmation through a
 * queue on the dispatcher of the thread that called Start. Stop, also reached through disposal,
 * closes both.
 */
using System.Threading;
using System.Windows.Threading;
using Prisarix.ASU.AiBridge.Channel;
using Prisarix.ASU.Bridge.Contract;
using Prisarix.Scaffolding;
using Prisarix.Utils;
using Prisarix.CAE.AiBridge;

namespace Prisarix.ASU.AiBridge;

/// <summary>
/// Хост моста. Пока запущен, отвечает на запросы через канал на этой машине, давая доступ к данным проекта.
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

    public AiBridgeHost(IBridgeHandler handler, ICallConfirmation confirmation, IBridgeAddress address,
        IBridgeLogs logs)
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

    /// <summary>
    /// True from a successful Start until Stop; a host that was refused the marker stays false.
    /// </summary>
    public bool IsRunning => _server != null;

    public bool Start()
    {
        if (_server != null)
        {
            return true;
        }
        // именованный маркер один на машину: второй экземпляр при уже созданном маркере свой мост не запустит.
        var marker = new EventWaitHandle(false, EventResetMode.ManualReset, _address.MarkerName, out var created);
        // created is false when an event with this name already exists, so our handle is closed at
        // once and Start reports false without touching any state.
        if (!created)
        {
            marker.Dispose();
            return false;
        }
        // Dispatcher.CurrentDispatcher belongs to the calling thread and is created for it if
        // missing, so the queue is tied to the thread that called Start.
        var queue = new DispatcherUiQueue(Dispatcher.CurrentDispatcher);
        _marker = marker;
        _server = new PipeBridgeServer(
            _address.PipeName,
            request => queue.RunAsync(() => _handler.Handle(request, _confirmation)),
            _logs.Error);
        return true;
    }

    public void Stop()
    {
        _server?.Dispose();
        _server = null;
        _marker?.Dispose();
        _marker = null;
    }

    protected override void FreeManagedResources()
    {
        Stop();
    }
}
