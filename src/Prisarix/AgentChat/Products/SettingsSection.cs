using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Prisarix.Common.Guard;

namespace Prisarix.AgentChat.Products;

/// <summary>
/// Seção de configuração de um agente.
/// </summary>
public sealed record SettingsSection
{
    public SettingsSection(string title, ImmutableArray<SettingsGroup> groups)
    {
        ThrowIf.Argument.IsNull(title);
        ThrowIf.Argument.IsStructNotInitialized(!groups.IsDefault, nameof(groups));
        // Runs before assignment so a section with duplicate ids is never constructed.
        ThrowIfRepeatedIds(groups);

        Title = title;
        Groups = groups;
    }

    /// <summary>Título do agente, exibido destacado na tela de settings.</summary>
    public string Title { get; }

    /// <summary>Grupos de settings — geralmente um por modo do agente.</summary>
    public ImmutableArray<SettingsGroup> Groups { get; }

    /// <summary>Uma seção só guarda o valor de um setting — ids repetidos sobrescreveriam outro setting sem aviso.</summary>
    private static void ThrowIfRepeatedIds(ImmutableArray<SettingsGroup> groups)
    {
        // Ordinal comparison means ids differing only in case, such as "Model" and "model", count
        // as distinct.
        var seen = new HashSet<string>(StringComparer.Ordinal);
        foreach (var group in groups)
        {
            // Checked here because group.Settings would throw on a null group; ids repeated across
            // different groups are rejected too.
            ThrowIf.Argument.IsNull(group, nameof(groups));
            foreach (var setting in group.Settings)
            {
                if (!seen.Add(setting.Id))
                {
                    // Uses setting.Id as given; a null id is not checked here and would count as
                    // one entry in the set.
                    throw new ArgumentException($"Setting id '{setting.Id}' is used more than once.", nameof(groups));
                }
            }
        }
    }
}
