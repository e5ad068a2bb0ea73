namespace Prisarix.AgentChat.Products;

/// <summary>
/// Dicas da MCP sobre o comportamento de uma tool: se só leitura, se repetir é seguro,
/// se afeta algo fora do que o servidor controla. Não é contrato de execução (um cliente pode ignorar).
/// </summary>
public sealed record ToolAnnotations(bool? ReadOnlyHint, bool? DestructiveHint, bool? IdempotentHint, bool? OpenWorldHint)
{
    /// <summary>Qualquer dica nula é "desconhecida" — a spec adota os padrões abaixo nesse caso.</summary>
    public static ToolAnnotations None { get; } = new(null, null, null, null);

    /// <summary>
    /// Dica explícita de que a tool NÃO altera estado.
    /// </summary>
    public bool? ReadOnlyHint { get; init; } = ReadOnlyHint;

    /// <summary>Padrão da spec: <c>true</c> — a tool pode fazer alterações destrutivas no estado.</summary>
    public bool? DestructiveHint { get; init; } = DestructiveHint;

    /// <summary>Padrão da spec: <c>false</c> — chamar repetidas vezes NÃO produz efeitos adicionais.</summary>
    public bool? IdempotentHint { get; init; } = IdempotentHint;

    /// <summary>Padrão da spec: <c>true</c> — interage com entidades fora do domínio.</summary>
    public bool? OpenWorldHint { get; init; } = OpenWorldHint;

    /// <summary>
    /// Destrutiva de forma explícita: pergunta antes de executar.
    /// </summary>
    public bool RequiresConfirmation => DestructiveHint == true;
}
