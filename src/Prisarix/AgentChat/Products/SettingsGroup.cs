using System.Collections.Immutable;
using Prisarix.Common.Guard;

namespace Prisarix.AgentChat.Products;

/// <summary>
/// Grupo de settings exibidos juntos na UI.
/// </summary>
public sealed record SettingsGroup
{
    public SettingsGroup(string title, ImmutableArray<ProductSetting> settings)
    {
        ThrowIf.Argument.IsNull(title);
        // A default ImmutableArray would throw on enumeration below, so it is rejected before the
        // null-item loop runs.
        ThrowIf.Argument.IsStructNotInitialized(!settings.IsDefault, nameof(settings));

        foreach (var item in settings)
        {
            // Null entries are reported against the whole settings argument, since the array holds
            // no per-item parameter name.
            ThrowIf.Argument.IsNull(item, nameof(settings));
        }

        Title = title;
        Settings = settings;
    }

    /// <summary>Título do grupo, exibido no cabeçalho colapsável.</summary>
    public string Title { get; }

    /// <summary>Settings que pertencem ao grupo.</summary>
    public ImmutableArray<ProductSetting> Settings { get; }
}
