namespace Prisarix.ASU.AddIn.Reports.AutomationScheme;

/// <summary>
/// Параметры чертежа схемы автоматизации.
/// </summary>
public interface IAutomationSchemeSettings
{
    /// <summary>
    /// Листы схемы: по типам комплексов или по элементам схемы деления.
    /// </summary>
    AutomationSchemeSheets Sheets { get; }

    /// <summary>
    /// Подпись под схемой.
    /// </summary>
    AutomationSchemeCaption Caption { get; }

    /// <summary>
    /// Рамка листа.
    /// </summary>
    AutomationSchemeFrame Frame { get; }
}
