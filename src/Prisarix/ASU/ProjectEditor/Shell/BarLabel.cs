using System;
using Prisarix.Platform.Localization;

namespace Prisarix.ASU.ProjectEditor.Shell;

/// <summary>
/// Надпись, подсказка и значок элемента панели ленты: значения <see cref="Enum"/>
/// локализуются при создании.
/// </summary>
public sealed class BarLabel
{
    public BarLabel(Enum text, Enum? toolTip, object icon)
    {
        Guard.ThrowIf.Argument.IsNull(text);
        Guard.ThrowIf.Argument.IsNull(icon);
        // Localisation happens once here; a later language change does not update an existing
        // label.
        Text = LocalizationManager.Localize(text);
        // A null tooltip stays null instead of being localised.
        ToolTip = toolTip is null ? null : LocalizationManager.Localize(toolTip);
        Icon = icon;
    }

    /// Локализованная надпись.
    public string Text { get; }

    /// Локализованная подсказка; null — без подсказки.
    public string? ToolTip { get; }

    /// Значок элемента.
    public object Icon { get; }
}
