using System;
using System.Collections.Immutable;
using System.Linq;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using Prisarix.AgentChat.Products;
using Prisarix.CAE.AiBridge;
using Prisarix.CAE.AiBridge.Channel;
using Prisarix.CAE.AiBridge.Contract;
using Prisarix.Utils;

using static Guard.ThrowIf;

namespace Prisarix.CAE.AiChat
{
    /// <summary>Инструменты чата: вызовы идут к головному приложению с подтверждением, данным заранее;
    /// инструменты, запрещённые допуском ИИ, в список не входят.</summary>
    [Component]
    public sealed class AiChatTools : IAiChatTools, IProductTools, IProductToolsChanged
    {
        private readonly IBridgeHandler _bridge;
        private readonly IAiAccessStore _access;
        private readonly IAiProduct _product;

        private AiAccess _described;

        public AiChatTools(IBridgeHandler bridge, IAiAccessStore access, IAiProduct product)
        {
            Argument.IsNull(bridge, nameof(bridge));
            Argument.IsNull(access, nameof(access));
            Argument.IsNull(product, nameof(product));

            _bridge = bridge;
            _access = access;
            _product = product;
            // The access at construction counts as described until DescribeAsync runs, so changes
            // are measured against it.
            _described = access.Current;
            access.Changed += TakeAccess;
        }

        public event EventHandler? ToolsChanged;

        public Task<ProductToolset> DescribeAsync(CancellationToken ct)
        {
            // Запоминают допуск, по которому составлен список.
            _described = _access.Current;
            // The list and the stored access come from the same reading, so a later change is
            // compared with exactly what the chat was shown.
            return Task.FromResult(AllowedBy(_described));
        }

        public Task<ToolResult> CallAsync(ToolCall call, CancellationToken ct)
        {
            Argument.IsNull(call, nameof(call));
            return Task.FromResult(Call(call));
        }

        /// <summary>Список инструментов по допуску: запрещённые сбрасываются, а для тех, о которых надо
        /// спрашивать, вызов помечается подтверждением.</summary>
        private ProductToolset AllowedBy(AiAccess access)
        {
            var toolset = _product.Toolset;
            var builder = ImmutableArray.CreateBuilder<ToolDescription>(toolset.Tools.Length);
            foreach (var description in toolset.Tools)
            {
                var mode = KindOf(description.Name).ModeIn(access);
                // Denied tools are left out altogether, so the AI cannot call them; the
                // instructions tell it why.
                if (mode != AccessMode.Deny)
                    builder.Add(description with { AskBeforeCall = mode == AccessMode.Ask });
            }
            return new ProductToolset(InstructionsFor(access), builder.ToImmutable());
        }

        /// <summary>Инструкция продукта с примечанием о каждом запрещённом виде правки.</summary>
        private string InstructionsFor(AiAccess access)
        {
            var product = _product.Product.Name;
            var previews = ToolKind.Changeable.Where(kind => kind.ModeIn(access) == AccessMode.Deny).Select(kind =>
                $"The designer does not allow the AI to {kind.Verb} in {product} projects, and the chat has " +
                $"no tools for it: when asked to {kind.Verb}, do nothing else instead, but say that you may " +
                "not and that the designer can allow it in evviVel, in the AI settings of the chat.");
            // The product instructions come first, then one note for each denied kind, separated
            // by blank lines; empty parts are dropped so no stray separators appear.
            return string.Join("\n\n", previews.Prepend(_product.Toolset.Instructions).Where(part => part.Length > 0));
        }

        private void TakeAccess(object? _, EventArgs __)
        {
            // Tools are relisted only when a changeable kind's mode differs from the described
            // one; a save that changes nothing raises no event.
            if (DiffersFromDescribed(_access.Current)) ToolsChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Состав списка инструментов не совпал с последним описанным.</summary>
        private bool DiffersFromDescribed(AiAccess access) =>
            ToolKind.Changeable.Any(kind => kind.ModeIn(access) != kind.ModeIn(_described));

        /// <summary>Вызывает инструмент в головном приложении с подтверждением, данным заранее. Если после
        /// составления списка разрешённый вид правки стал требовать вопроса, вызов отклоняется.</summary>
        private ToolResult Call(ToolCall call)
        {
            var access = _access.Current;
            // The chat is told to relist before the call goes on, so the next description matches
            // the current rights.
            if (DiffersFromDescribed(access)) ToolsChanged?.Invoke(this, EventArgs.Empty);
            var kind = KindOf(call.Name);
            // Confirmation is always sent as granted, so a tool listed as Allow, or left out as Deny,
            // that now needs Ask must be refused here, or it would run without asking. A kind that is
            // now Deny is not refused by this check.
            if (kind.ModeIn(_described) != AccessMode.Ask && kind.ModeIn(access) == AccessMode.Ask)
                return ToolResult.Error(
                    "The rights changed after the chat listed its tools: the designer now wants to be asked " +
                    $"before the AI may {kind.Verb}. Nothing was done; call the tool again, and the chat asks first");
            JsonElement arguments;
            try
            {
                using var document = JsonDocument.Parse(call.Arguments);
                // The root is cloned because the document is disposed at the end of the using
                // block, and its elements become unusable with it.
                arguments = document.RootElement.Clone();
            }
            catch (JsonException exception)
            {
                return ToolResult.Error("The arguments are no JSON: " + exception.Message);
            }
            var context = call.Context;
            var answer = _bridge.Handle(new BridgeRequest(_product.Product.Contract,
                $"{context.ConversationId:N}/{context.AnswerNumber}/{context.CallNumber}",
                DateTimeOffset.MaxValue, call.Name, arguments), CallConfirmation.Granted);
            if (answer is { Ok: true, Result: not null }) return ToolResult.Success(BridgeAnswer.Text(answer));
            // Only the code "bridge_busy" becomes a Busy result; any other failure, or a success
            // without a result, becomes an error.
            return answer.Error is { Code: "bridge_busy" } busy
                ? ToolResult.Busy(busy.Message)
                : ToolResult.Error(BridgeAnswer.Text(answer));
        }

        /// <summary>Вид инструмента по его имени в комплекте продукта.</summary>
        private ToolKind KindOf(string tool) =>
            _product.Tools.Find(tool)?.Kind ?? throw new ArgumentException(
                $"The tool '{tool}' has no kind", nameof(tool));
    }
}
