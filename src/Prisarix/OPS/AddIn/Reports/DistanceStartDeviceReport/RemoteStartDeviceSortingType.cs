using Prisarix.OPS.Localization;
using Prisarix.Reflection;

namespace Prisarix.OPS.AddIn.Reports.DistanceStartDeviceReport;

/// <summary>
///     Перечисление для типа сортировки.
/// </summary>
[Enum(RemoteStartDeviceSortingType.ByRoom, ObjectLibOpsLocalizationDictionary.Сортировка_по_помещениям,
    RemoteStartDeviceSortingType.ByZone, ObjectLibOpsLocalizationDictionary.Сортировка_по_зонам)]
public enum RemoteStartDeviceSortingType
{
    /// <summary>
    ///     Сортировка пр помещениям.
    /// </summary>
    ByRoom,

    /// <summary>
    ///     Сортировка по зонам.
    /// </summary>
    ByZone
}
