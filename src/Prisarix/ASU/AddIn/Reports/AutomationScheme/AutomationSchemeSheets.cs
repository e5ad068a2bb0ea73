using Prisarix.Reflection;
using static Prisarix.ASU.AddIn.Localization.AsuAddinLocalizationDictionary;

namespace Prisarix.ASU.AddIn.Reports.AutomationScheme;

/// <summary>
/// Разбиение схемы автоматизации на листы.
/// </summary>
public enum AutomationSchemeSheets
{
    /// <summary>
    /// Листы по типам комплексов.
    /// </summary>
    [EnumValue(ПоТипамКомплексов)]
    ByNodeType,

    /// <summary>
    /// Листы по элементам схемы деления.
    /// </summary>
    [EnumValue(ПоЭлементамСхемыДеления)]
    ByDivisionElement
}
