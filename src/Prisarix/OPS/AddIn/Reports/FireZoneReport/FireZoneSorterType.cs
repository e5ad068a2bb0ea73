using Prisarix.OPS.Localization;
using Prisarix.Reflection;

namespace Prisarix.OPS.AddIn.Reports.FireZoneReport;

/// <summary>
///     Перечисление типа сортировки.
/// </summary>
[Enum(FireZoneSorterType.ByRoom, ObjectLibOpsLocalizationDictionary.Сортировка_по_помещениям,
    FireZoneSorterType.ByZone, ObjectLibOpsLocalizationDictionary.Сортировка_по_пожарным_зонам)]
public enum FireZoneSorterType
{
    /// <summary>
    ///     Сортировка на основе помещения.
    /// </summary>
    ByRoom,

    /// <summary>
    ///     Сортировка на основе пожарной зоны.
    /// </summary>
    ByZone,

    /// <summary>
    ///     Сортировка на основе помещения (the name some callers use).
    /// </summary>
    ByRooms = ByRoom
}
