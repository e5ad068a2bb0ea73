using Prisarix.ObjectLib.ASU.Db.Catalog.Devices;

namespace Prisarix.ASU.Core.ProjectModel.Nodes;

/// <summary>
/// Префиксы позиционных обозначений для видов датчиков.
/// </summary>
public static class AsuSensorKindExtensions
{
    /// <summary>
    /// Возвращает префикс позиционного обозначения для вида датчика.
    /// </summary>
    /// <param name="kind">Вид датчика.</param>
    /// <returns>Префикс; виды сверх всех известных — «XE».</returns>
    public static string PositionStem(this AsuSensorKind kind)
        => kind switch
        {
            AsuSensorKind.Temperature => "TE",
            AsuSensorKind.Pressure => "PE",
            AsuSensorKind.Flow => "FE",
            AsuSensorKind.Level => "LE",
            AsuSensorKind.Analytic or AsuSensorKind.AnalyticPlaceholder => "GE",
            AsuSensorKind.Weight => "WE",
            AsuSensorKind.Vibration => "QE",
            _ => "XE"
        };
}
