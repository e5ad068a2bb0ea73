using Prisarix.Common.Guard;

namespace Prisarix.AgentChat.Products;

/// <summary>
/// Pedido que o agente envia para executar uma tool MCP durante a conversa.
/// </summary>
/// <param name="Name">Nome da tool, exatamente como veio em <see cref="ToolDescription.Name"/>.</param>
/// <param name="Arguments">JSON com os argumentos, no formato aceito pelo <see cref="ToolDescription.InputSchema"/> da tool.</param>
/// <param name="Context">Qual conversa/chamada de LLM gerou este pedido — ver <see cref="ToolCallContext"/>.</param>
public sealed record ToolCall
{
    public ToolCall(string name, string arguments, ToolCallContext context)
    {
        // Only null is rejected; Arguments is stored as given and is not parsed or validated
        // against any schema here.
        ThrowIf.Argument.IsNull(name);
        ThrowIf.Argument.IsNull(arguments);
        // Context is required so every call carries its conversation, answer and call numbers.
        ThrowIf.Argument.IsNull(context);

        Name = name;
        Arguments = arguments;
        Context = context;
    }

    public string Name { get; }

    public string Arguments { get; }

    public ToolCallContext Context { get; }
}
