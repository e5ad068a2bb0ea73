using Prisarix.Common.Guard;

namespace Prisarix.AgentChat.Products;

/// <summary>
/// Opção de um <see cref="ProductSettingType.Choice"/>.
/// </summary>
/// <param name="Id">Valor estável gravado no setting do agente (ex.: nome do modelo da OpenAI).</param>
/// <param name="Label">Rótulo exibido na UI.</param>
public sealed record SettingChoice
{
    public SettingChoice(string id, string label)
    {
        // Both values are required; an empty id or label is still accepted.
        ThrowIf.Argument.IsNull(id);
        ThrowIf.Argument.IsNull(label);

        Id = id;
        Label = label;
    }

    public string Id { get; }

    public string Label { get; }
}
