using System.Collections.Immutable;
using Prisarix.Common.Guard;

namespace Prisarix.AgentChat.Products;

/// <summary>
/// Metadados de uma tool MCP, publicados no catálogo do agente (estrutura <c>Products</c>).
/// </summary>
/// <param name="Name">Identificação técnica da tool (ex.: <c>contratos.buscar</c>, <c>contratos.contratos_cliente</c>).</param>
/// <param name="Title">Nome amigável para exibição na UI de seleção de tools.</param>
/// <param name="Description">
/// Objetivo e razão da tool — explica o problema que resolve.
/// </param>
/// <param name="InputSchema">
/// JSON Schema dos parâmetros de entrada da tool.
/// </param>
public sealed record ToolDescription
{
    public ToolDescription(
        string name,
        string title,
        string description,
        string inputSchema,
        ToolAnnotations annotations)
    {
        // Every text field and the annotations are required; pass ToolAnnotations.None when the
        // tool declares no hints.
        ThrowIf.Argument.IsNull(name);
        ThrowIf.Argument.IsNull(title);
        ThrowIf.Argument.IsNull(description);
        ThrowIf.Argument.IsNull(inputSchema);
        ThrowIf.Argument.IsNull(annotations);

        Name = name;
        Title = title;
        Description = description;
        InputSchema = inputSchema;
        Annotations = annotations;
    }

    public string Name { get; }

    public string Title { get; }

    public string Description { get; }

    public string InputSchema { get; }

    public ToolAnnotations Annotations { get; }

    /// <summary>
    /// Escolha explícita DESTA tool quanto a exigir confirmação no chat. Quando nulo, vale a heurística das
    /// anotações (<see cref="Annotations"/>).
    /// </summary>
    public bool? AskBeforeCall { get; init; }

    /// <summary>Resolve a regra efetiva de confirmação: a escolha explícita vence; na falta dela, as anotações decidem.</summary>
    public bool RequiresConfirmation => AskBeforeCall ?? Annotations.RequiresConfirmation;
}
