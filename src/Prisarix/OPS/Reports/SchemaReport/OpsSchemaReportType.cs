using Prisarix.OPS.AddIn.Localization;
using Prisarix.Reflection;

namespace Prisarix.OPS.Reports.SchemaReport;

/// <summary>
/// Начатый формат структурной схемы ОПС
/// </summary>
[Enum(OpsSchemaReportType.FULL, OpsAddinLocalizationDictionary.Полный,
    OpsSchemaReportType.SHORT, OpsAddinLocalizationDictionary.Сокращенный)]
public enum OpsSchemaReportType
{
    /// <summary>
    /// Формат по умолчанию.
    /// </summary>
    FULL = 0,

    /// <summary>
    /// Сокращенный формат для оборудования, вошедшего в такое-то здание и этаж
    /// </summary>
    SHORT
}
