/*
 * Wraps one request handler, built once in the constructor, around an assistant bridge service
 * made from the project adapter, the tool handlers with their kind lookup and the access store.
 * Handle checks its arguments and passes each request on with the caller's confirmation.
 */
using System;
using Prisarix.ASU.AiBridge.Channel;
using Prisarix.ASU.Assistant;
using Prisarix.ASU.Assistant.Catalog;
using Prisarix.ASU.AiBridge.Catalog;
using Prisarix.ASU.Bridge.Contract;
using Prisarix.ASU.Bridge.Contract.Tools;
using Prisarix.Data;
using Prisarix.Utils;
using Prisarix.CAE.AiBridge.Contract;

namespace Prisarix.ASU.AiBridge;

/// <summary>
/// Обработчик запросов моста: собирает сервис ассистента по проекту, инструментам и настройкам доступа.
/// </summary>
[Component]
public sealed class AssistantBridgeHandler : IBridgeHandler
{
    private readonly BridgeRequestHandler<AssistantContext> _handler;

    public AssistantBridgeHandler(IBridgeProject<AssistantContext> project, IBridgeTools tools,
        IAiAccessStore access, IMainWindowState mainWindow, IBridgeLogs logs)
    {
        Guard.ThrowIf.Argument.IsNull(project, nameof(project));
        Guard.ThrowIf.Argument.IsNull(tools, nameof(tools));
        Guard.ThrowIf.Argument.IsNull(access, nameof(access));
        Guard.ThrowIf.Argument.IsNull(mainWindow, nameof(mainWindow));
        Guard.ThrowIf.Argument.IsNull(logs, nameof(logs));
        var core = new BridgeService<AssistantContext>(AsuBridge.Product, project, tools.Handlers,
            ToolKinds.Of, access);
        // The clock is passed as a function, so each use reads the current UTC time rather than
        // the time of construction.
        _handler = new BridgeRequestHandler<AssistantContext>(core, mainWindow, logs,
            () => DateTimeOffset.UtcNow);
    }

    public BridgeResponse Handle(BridgeRequest request, ICallConfirmation confirmation)
    {
        // A null request or confirmation throws here, before the inner handler is reached.
        Guard.ThrowIf.Argument.IsNull(request, nameof(request));
        Guard.ThrowIf.Argument.IsNull(confirmation, nameof(confirmation));
        return _handler.Handle(request, confirmation);
    }
}
