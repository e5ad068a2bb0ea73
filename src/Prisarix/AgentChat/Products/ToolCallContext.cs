using System;

namespace Prisarix.AgentChat.Products;

/// <summary>
/// Identifica quem originou uma chamada de tool: conversa e chamada ao LLM, para um MCP
/// distinguir/ordenar requests quando várias conversas correm em paralelo.
/// </summary>
public sealed record ToolCallContext(Guid ConversationId, int AnswerNumber, int CallNumber)
{
    /// <summary>Conversa (UI) que originou a chamada.</summary>
    public Guid ConversationId { get; init; } = ConversationId;

    /// <summary>Resposta (chamada ao LLM) dentro da conversa; igual para todas as tools chamadas juntas na mesma resposta.</summary>
    public int AnswerNumber { get; init; } = AnswerNumber;

    /// <summary>Sequência da chamada dentro da resposta.</summary>
    public int CallNumber { get; init; } = CallNumber;
}
