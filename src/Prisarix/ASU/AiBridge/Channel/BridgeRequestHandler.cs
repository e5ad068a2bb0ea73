using System;
using System.Collections.Immutable;
using System.Text.Json;
using Prisarix.ASU.Bridge.Contract;
using Prisarix.CAE.AiBridge.Contract;

namespace Prisarix.ASU.AiBridge.Channel;

/// <summary>
/// Отвечает на обращение ИИ: свериться с версией, выбрать инструмент, убедиться, что в evviVel
/// открыт проект продукта, спросить <see cref="ICallConfirmation"/> вызов, требующий запись,
/// и выполнить вызов в открытом проекте.
/// </summary>
/// <typeparam name="TContext">Состояние открытого проекта инструментов.</typeparam>
/// <remarks><see cref="Handle"/> выполняется только в UI-потоке evviVel: контекст проекта
/// не потокобезопасен.</remarks>
public sealed class BridgeRequestHandler<TContext> : IBridgeHandler
    where TContext : class
{
    private readonly BridgeService<TContext> _service;
    private readonly IMainWindowState _mainWindow;
    private readonly IBridgeLogs _logs;
    private readonly Func<DateTimeOffset> _now;
    private bool _running;

    /// <summary>Инициализирует новый экземпляр.</summary>
    /// <param name="service">Звено от вызова ИИ до открытого проекта.</param>
    /// <param name="mainWindow">Состояние главного окна evviVel.</param>
    /// <param name="logs">Журналы моста.</param>
    /// <param name="now">Текущее время.</param>
    public BridgeRequestHandler(
        BridgeService<TContext> service,
        IMainWindowState mainWindow,
        IBridgeLogs logs,
        Func<DateTimeOffset> now
    )
    {
        Guard.ThrowIf.Argument.IsNull(service);
        Guard.ThrowIf.Argument.IsNull(mainWindow);
        Guard.ThrowIf.Argument.IsNull(logs);
        Guard.ThrowIf.Argument.IsNull(now);
        _service = service;
        _mainWindow = mainWindow;
        _logs = logs;
        _now = now;
    }

    /// <summary>Отвечает на обращение ИИ.</summary>
    /// <param name="request">Обращение.</param>
    /// <param name="confirmation">Где спросить пользователя о вызове, требующем запись.</param>
    /// <returns>Ответ на обращение ИИ.</returns>
    public BridgeResponse Handle(BridgeRequest request, ICallConfirmation confirmation)
    {
        Guard.ThrowIf.Argument.IsNull(request);
        Guard.ThrowIf.Argument.IsNull(confirmation);
        try
        {
            return Answer(request, confirmation);
        }
        catch (Exception exception)
        {
            return Internal(request, exception);
        }
    }

    /// <inheritdoc cref="Handle(BridgeRequest,ICallConfirmation)"/>
    private BridgeResponse Answer(BridgeRequest request, ICallConfirmation confirmation)
    {
        BridgeProduct product = _service.Product;
        // The contract is checked first, so a mismatched extension gets this explanation rather
        // than a missing-tool error or a deadline error.
        if (request.Contract != product.Contract)
        {
            return Failure(
                request,
                "contract_mismatch",
                $"evviVel speaks contract {product.Contract}, the extension {request.Contract}: "
                    + $"install the {product.Title} extension of this evviVel build"
            );
        }
        if (
            request.Tool == null
            || !_service.Tools.TryGetValue(
                request.Tool,
                out Func<TContext, JsonElement, JsonElement>? tool
            )
        )
        {
            return Failure(
                request,
                "contract_mismatch",
                $"This evviVel build has no tool '{request.Tool}': "
                    + $"install the {product.Title} extension of this build"
            );
        }
        // A request already past its deadline is refused before the busy and window checks, so its
        // caller has stopped waiting and gets no side effects.
        if (_now() > request.Deadline)
        {
            return Failure(
                request,
                "deadline_passed",
                "The call waited past its deadline and was skipped"
            );
        }
        // Guards against re-entry on the UI thread, for example when a confirmation dialog pumps
        // messages and a second request is dispatched meanwhile.
        if (_running)
        {
            return Failure(
                request,
                "bridge_busy",
                "evviVel runs another call of the bridge: repeat this one when it ends"
            );
        }
        // Both the busy flag and a modal window give bridge_busy, so the AI treats them alike and
        // retries.
        if (!_mainWindow.IsEnabled)
        {
            return Failure(
                request,
                "bridge_busy",
                "evviVel shows a modal window: close it and repeat the call"
            );
        }

        ToolKind kind = _service.KindOf(request.Tool);
        AccessMode mode = kind.ModeIn(_service.Access.Current);
        if (mode == AccessMode.Deny)
        {
            return Failure(
                request,
                "not_allowed",
                $"The designer does not allow the AI to {kind.Verb} in {product.Name} projects: "
                    + "tell the user, who can allow it in evviVel, in the AI settings of the chat"
            );
        }

        // Set before opening the project, because opening and the confirmation can pump messages;
        // finally clears it on every exit path.
        _running = true;
        try
        {
            using BridgeSession<TContext>? session = _service.Project.Open();
            if (session == null)
            {
                return Failure(
                    request,
                    "no_project",
                    $"No {product.Name} project is open in evviVel: open one and repeat the call"
                );
            }
            // Confirmation is asked only for Ask mode and only after a project session is open, so
            // the user is never asked about a call that cannot run.
            BridgeResponse response =
                mode == AccessMode.Ask
                && !confirmation.Confirm(request)
                    ? Failure(
                        request,
                        "not_allowed",
                        "The designer did not allow this call, so it was not run: "
                            + "do not repeat it unless the user asks"
                    )
                    : Run(request, tool, session.Context);
            // Only calls that reached an open project are journaled, since the journal lives in
            // the project folder; earlier refusals have nowhere to go.
            Journal(session.ProjectFolder, request, response);
            return response;
        }
        finally
        {
            _running = false;
        }
    }

    /// <summary>Выполняет вызов, свои отклонения и сбои отдавая ответом с нужным кодом.</summary>
    private BridgeResponse Run(
        BridgeRequest request,
        Func<TContext, JsonElement, JsonElement> tool,
        TContext context
    )
    {
        try
        {
            // Tool results and failures both become responses, so a throwing tool still gets
            // journaled.
            return BridgeResponse.Success(IdOf(request), tool(context, request.Args));
        }
        catch (ToolFailure failure)
        {
            // ToolFailure is the tool's own refusal; it keeps its code and hints and is not
            // written to the error log.
            return BridgeResponse.Failure(IdOf(request), new BridgeError(failure.Code, failure.Message, failure.Hints));
        }
        catch (Exception exception)
        {
            return Internal(request, exception);
        }
    }

    /// <summary>
    /// Записывает обращение в журнал папки проекта; сбоя записи ответ не меняет.
    /// </summary>
    private void Journal(string projectFolder, BridgeRequest request, BridgeResponse response)
    {
        try
        {
            _logs.Journal.Write(projectFolder, request, response);
        }
        catch (Exception exception)
        {
            // A journal failure, including a failed rotation rethrown after the entry was written,
            // only reaches the error log; the response already built is returned unchanged.
            _logs.Error(exception);
        }
    }

    /// <summary>
    /// Записывает сбой в журнал ошибок и отвечает кодом <c>internal</c> с сообщением сбоя.
    /// </summary>
    private BridgeResponse Internal(BridgeRequest request, Exception exception)
    {
        _logs.Error(exception);
        return Failure(request, "internal", exception.Message);
    }

    /// <summary>Ответ об отказе с кодом и сообщением, без подсказок.</summary>
    private static BridgeResponse Failure(BridgeRequest request, string code, string message) =>
        BridgeResponse.Failure(IdOf(request), new BridgeError(code, message, ImmutableArray<string>.Empty));

    /// <summary>
    /// Номер ответа: вызывающий свериться с версией сборки не обязан и номера может не указать,
    /// но <see cref="BridgeResponse"/> номер требует.
    /// </summary>
    private static string IdOf(BridgeRequest request) => request.Id ?? string.Empty;
}
