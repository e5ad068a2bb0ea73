using Prisarix.AgentChat.Products;
using Prisarix.ASU.AiBridge.Access;
using Prisarix.ASU.AiBridge.Channel;
using Prisarix.ASU.Bridge.Contract;
using Prisarix.ASU.Bridge.Contract.Tools;
using Prisarix.Utils;
using System.Collections.Immutable;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using Prisarix.CAE.AiBridge.Contract;

namespace Prisarix.ASU.AiChat;

/// <summary>
/// Инструменты моста программы, открытые чату с учётом прав модели.
/// </summary>
[Component]
public sealed class AsuChatTools
    : IAsuChatTools
{
    private readonly IBridgeHandler _bridge;
    private readonly IAiAccessStore _access;
    private readonly ProductToolset _toolset;

    /// <summary>
    /// Права, по которым набор описан последним ответом на <see cref="DescribeAsync"/>;
    /// с ними сверяются текущие права.
    /// </summary>
    private AiAccess _described;

    public AsuChatTools
    (
        IBridgeHandler bridge,
        IToolTitles titles,
        IAiAccessStore access
    )
    {
        Guard.ThrowIf.Argument.IsNull(bridge);
        Guard.ThrowIf.Argument.IsNull(titles);
        Guard.ThrowIf.Argument.IsNull(access);
        _bridge = bridge;
        _access = access;

        // Набор инструментов читается один раз, при создании.
        _toolset = SnapshotToolset.Load(titles);
        _described = access.Current;

        // Смена прав может изменить набор, доступный чату.
        access.Changed += TakeAccess;
    }

    public event System.EventHandler ToolsChanged;

    /// <summary>
    /// Records the rights before describing, so later comparisons match what the chat was shown.
    /// </summary>
    public Task<ProductToolset> DescribeAsync(System.Threading.CancellationToken t)
    {
        _described = _access.Current;
        return Task.FromResult(AllowedBy(_described));
    }

    public Task<ToolResult> CallAsync(ToolCall call, System.Threading.CancellationToken t)
    {
        Guard.ThrowIf.Argument.IsNull(call);
        return Task.FromResult(Call(call));
    }

    /// <summary>
    /// Инструменты, которые права разрешают, с пометкой, спрашивать ли перед вызовом.
    /// </summary>
    private ProductToolset AllowedBy(AiAccess access)
    {
        var allowed = ImmutableArray.CreateBuilder<ToolDescription>(_toolset.Tools.Length);
        foreach (ToolDescription tool in _toolset.Tools)
        {
            // Denied tools are left out; Ask tools stay but carry AskBeforeCall.
            AccessMode mode = ToolKinds.Of(tool.Name).ModeIn(access);
            if (mode != AccessMode.Deny)
            {
                allowed.Add(tool with { AskBeforeCall = mode == AccessMode.Ask });
            }
        }

        return new(_toolset.Instructions, allowed.ToImmutable());
    }

    private void TakeAccess(object _, System.EventArgs __)
    {
        if (DiffersFromDescribed(_access.Current))
        {
            ToolsChanged?.Invoke(this, System.EventArgs.Empty);
        }
    }

    private bool DiffersFromDescribed(AiAccess access)
    {
        // Only changeable kinds count; a tool kind outside that list never triggers a refresh.
        return ToolKind.Changeable.Any(kind => kind.ModeIn(access) != kind.ModeIn(_described));
    }

    private ToolResult Call(ToolCall call)
    {
        // Права перечитываются при каждом вызове: если они сменились, чат узнаёт об этом.
        AiAccess access = _access.Current;
        // Raised before the call is checked, so the chat rebuilds its list even when this call is
        // refused.
        if (DiffersFromDescribed(access))
        {
            ToolsChanged?.Invoke(this, System.EventArgs.Empty);
        }

        // Права запрещают инструмент: вызов не выполняется, как бы модель его ни назвала.
        ToolKind kind = ToolKinds.Of(call.Name);
        if (kind.ModeIn(access) == AccessMode.Deny)
        {
            return ToolResult.Error
            (
                $"The designer does not let the AI {kind.Verb} in the project. Nothing was done"
            );
        }

        // Инструмент был описан без вопроса или не описан вовсе, а теперь права требуют спрашивать: вызов не выполняется.
        if (kind.ModeIn(_described) != AccessMode.Ask && kind.ModeIn(access) == AccessMode.Ask)
        {
            return ToolResult.Error
            (
                $"The rights changed after the chat listed its tools: the designer now wants to be asked " +
                $"before the AI may {kind.Verb}. Nothing was done; call the tool again, and the chat asks first"
            );
        }

        // Сырой разбор: аргументы вводит модель, и неверный JSON у неё — не исключение.
        JsonElement arguments;
        try
        {
            using JsonDocument document = JsonDocument.Parse(call.Arguments);
            // Cloned because the document is disposed when the block ends, and the root element
            // would become unusable.
            arguments = document.RootElement.Clone();
        }
        catch (JsonException exception)
        {
            return ToolResult.Error($"The arguments are no JSON: {exception.Message}");
        }

        // Согласие на вызов уже дано в чате, второй раз программа не спрашивает.
        var confirmation = CallConfirmation.Granted;

        // Идентификатор запроса составлен из разговора, ответа и номера вызова.
        BridgeRequest request = new
        (
            AsuBridge.Product.Contract,
            $"{call.Context.ConversationId:N}/{call.Context.AnswerNumber}/{call.Context.CallNumber}",
            // Срок запроса не ограничен.
            System.DateTimeOffset.MaxValue,
            call.Name,
            arguments
        );

        BridgeResponse response = _bridge.Handle(request, confirmation);
        if (response is { Ok: true, Result: not null })
        {
            return ToolResult.Success(BridgeAnswer.Text(response));
        }

        // Мост занят — ответ «занято», чтобы модель повторила вызов позже.
        string? code = response.Error?.Code;
        // Only this error code is reported as busy; every other failure becomes a plain error.
        if (code == "bridge_busy")
        {
            return ToolResult.Busy(response.Error!.Message);
        }

        return ToolResult.Error(BridgeAnswer.Text(response));
    }
}
