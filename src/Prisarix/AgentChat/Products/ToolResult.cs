using System;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.AgentChat.Conversations;
using Prisarix.Common.Guard;

namespace Prisarix.AgentChat.Products;

/// <summary>
/// Resultado da execução de uma tool MCP durante a conversa, que segue para o próximo request do agente.
/// </summary>
public sealed record ToolResult
{
    private ToolResult(ToolResultKind kind, string content)
    {
        // No null checks here; the only callers are the factories below, which validate content
        // first.
        this.Kind = kind;
        this.Content = content;
    }

    /// <summary>Marcador que sinaliza para o agente como um resultado deve alimentar a próxima decisão dele.</summary>
    public ToolResultKind Kind { get; }

    /// <summary>Texto da resposta — o que o agente LLM lê no próximo request.</summary>
    public string Content { get; }

    /// <summary>Imagens trazidas pela tool (ex.: gráfico gerado, páginas renderizadas de um PDF).</summary>
    internal ImmutableArray<ChatImage> Images
    {
        get => this._images;
        init
        {
            // Rejects default so Images is always safe to enumerate in Equals and GetHashCode.
            ThrowIf.Argument.IsStructNotInitialized(!value.IsDefault);

            this._images = value;
        }
    }

    /// <summary>
    /// Starts empty so results built without Images still compare and hash without throwing.
    /// </summary>
    private readonly ImmutableArray<ChatImage> _images = ImmutableArray<ChatImage>.Empty;

    /// <summary>
    /// Igualdade estrutural explícita — compara <see cref="Images"/> item a item, em vez da igualdade por
    /// referência do array subjacente.
    /// </summary>
    public bool Equals(ToolResult? other)
        => other is not null
        && this.Kind == other.Kind
        && string.Equals(this.Content, other.Content, StringComparison.Ordinal)
        && this.Images.SequenceEqual(other.Images);

    /// <summary>
    /// Hashes only the image count, which stays consistent with Equals: equal sequences always have
    /// equal lengths.
    /// </summary>
    public override int GetHashCode() => HashCode.Combine(this.Kind, this.Content, this.Images.Length);

    /// <summary>Cria um resultado de sucesso como o que a tool devolveu.</summary>
    public static ToolResult Success(string content)
    {
        ThrowIf.Argument.IsNull(content);

        return new ToolResult(ToolResultKind.Success, content);
    }

    /// <summary>Cria um resultado de erro ao tentar executar a tool.</summary>
    public static ToolResult Error(string content)
    {
        ThrowIf.Argument.IsNull(content);

        return new ToolResult(ToolResultKind.Error, content);
    }

    /// <summary>Cria um resultado de tool ocupada, com o motivo.</summary>
    public static ToolResult Busy(string reason)
    {
        ThrowIf.Argument.IsNull(reason);

        // Busy keeps the reason in Content, so the agent reads it exactly like success or error
        // text.
        return new ToolResult(ToolResultKind.Busy, reason);
    }
}
