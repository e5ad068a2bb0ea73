/*
 * One row of the manual fire alarm table. The type-level attribute names the table, and each
 * property becomes a column labelled by its localization key. Every value, including the detector
 * count, is held as nullable text. The comparers therefore order Rooms and FireZone with a
 * string-number helper.
 */
using Prisarix.OPS.Attributes.Reports;
using Prisarix.OPS.AddIn.Localization;
using Prisarix.OPS.Localization;
using Prisarix.CAE.Localization;

namespace Prisarix.OPS.AddIn.Reports.ManualFireAlarmReport;

[OpsManualFireAlarmTable(Text = OpsAddinLocalizationDictionary.ЗаписьТаблицыИПР)]
public sealed class OpsManualFireAlarmTableRecord
{
    [OpsManualFireAlarmTableField(Text = CaeProjectLocalizationDictionary.Этаж)]
    public string? LevelNumber { get; set; }

    /// <summary>
    /// The by-room comparer sorts records on this column.
    /// </summary>
    [OpsManualFireAlarmTableField(Text = OpsAddinLocalizationDictionary.НомераПомещений)]
    public string? Rooms { get; set; }

    [OpsManualFireAlarmTableField(Text = OpsAddinLocalizationDictionary.НаименованияПомещений)]
    public string? RoomsNames { get; set; }

    /// <summary>
    /// The by-zone comparer sorts records on this column.
    /// </summary>
    [OpsManualFireAlarmTableField(Text = ObjectLibOpsLocalizationDictionary.ПротивопожарнаяЗона)]
    public string? FireZone { get; set; }

    [OpsManualFireAlarmTableField(Text = OpsAddinLocalizationDictionary.ТипыИзвещателей)]
    public string? Annunciator { get; set; }

    /// <summary>
    /// Like the other columns, the count is stored as text rather than as a number.
    /// </summary>
    [OpsManualFireAlarmTableField(Text = OpsAddinLocalizationDictionary.Кол_воИзвещателей)]
    public string? AnnunciatorCount { get; set; }

    [OpsManualFireAlarmTableField(Text = OpsAddinLocalizationDictionary.НомераИзвещателей)]
    public string? DeviceNumbers { get; set; }
}
