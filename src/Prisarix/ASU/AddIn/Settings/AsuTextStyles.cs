/*
 * Holds, as constants, the text style names for the division, automation and structural schemes.
 */
namespace Prisarix.ASU.AddIn.Settings;

/// <summary>
/// Хранит названия текстовых стилей.
/// </summary>
public static class AsuTextStyles
{
    public const string DivisionScheme = "ASU_DIVISION_SCHEME_STYLE";
    public const string AutomationScheme = "ASU_AUTOMATION_SCHEME_STYLE";
    public const string StructuralScheme = "ASU_STRUCTURAL_SCHEME_STYLE";
}
