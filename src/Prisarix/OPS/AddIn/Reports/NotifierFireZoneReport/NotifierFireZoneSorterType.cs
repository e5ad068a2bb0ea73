using Prisarix.OPS.Localization;
using Prisarix.Reflection;

namespace Prisarix.OPS.AddIn.Reports.NotifierFireZoneReport;

/// <summary>
///     Перечисление типа сортировки.
/// </summary>
[Enum(NotifierFireZoneSorterType.ByRoom, ObjectLibOpsLocalizationDictionary.Сортировка_по_помещениям,
    NotifierFireZoneSorterType.ByZone, ObjectLibOpsLocalizationDictionary.Сортировка_по_зонам)]
public enum NotifierFireZoneSorterType
{
    /// <summary>
    ///     Сортировка на основе помещений.
    /// </summary>
    ByRoom,

    /// <summary>
    ///     Сортировка на основе зон.
    /// </summary>
    ByZone
}
