namespace Prisarix.ASU.AddIn.Reports.Sheets;

/// <summary>
/// Стили текста чертежей схем.
/// </summary>
public static class AsuTextStyles
{
    /// <summary>
    /// Стиль надписей схемы деления.
    /// </summary>
    public const string DivisionScheme = "ASU_DIVISION_SCHEME_STYLE";

    /// <summary>
    /// Стиль надписей схемы автоматизации.
    /// </summary>
    public const string AutomationScheme = "ASU_AUTOMATION_SCHEME_STYLE";

    /// <summary>
    /// Стиль надписей сигналов схемы автоматизации.
    /// </summary>
    public const string AutomationSchemeSignals = "ASU_AUTOMATION_SCHEME_SIGNAL_STYLE";

    /// <summary>
    /// Стиль надписей структурной схемы.
    /// </summary>
    public const string StructuralScheme = "ASU_STRUCTURAL_SCHEME_STYLE";
}
