namespace Prisarix.ASU.AddIn.Reports.AutomationScheme;

/// <summary>
/// Слои чертежа схемы автоматизации.
/// </summary>
public interface IAutomationSchemeLayers
{
    /// <summary>
    /// Ставит слои чертежа.
    /// </summary>
    void Install();
}
