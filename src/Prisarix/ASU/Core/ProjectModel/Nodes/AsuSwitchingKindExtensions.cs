using Prisarix.ObjectLib.ASU.Db.Catalog.Devices;

namespace Prisarix.ASU.Core.ProjectModel.Nodes;

/// <summary>
/// Префиксы позиционных обозначений для видов исполнительных органов.
/// </summary>
public static class AsuSwitchingKindExtensions
{
    /// <summary>
    /// Возвращает префикс позиционного обозначения для вида ИО.
    /// </summary>
    /// <param name="kind">Вид исполнительного органа.</param>
    /// <returns>Префикс; виды сверх всех известных — «K».</returns>
    public static string PositionStem(this AsuSwitchingKind kind)
        => kind switch
        {
            AsuSwitchingKind.Pressure => "PS",
            AsuSwitchingKind.PressureDifference => "PDS",
            AsuSwitchingKind.Level => "LS",
            AsuSwitchingKind.Temperature => "TS",
            AsuSwitchingKind.Flow => "FS",
            AsuSwitchingKind.Switch => "KM",
            _ => "K"
        };
}
