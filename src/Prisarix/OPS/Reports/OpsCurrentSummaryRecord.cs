/*
 * Holds one totals row of the current table: a label plus standby and alarm totals kept as
 * ready-made strings, unlike device rows, which store doubles and round them when read.
 */
using Prisarix.OPS.Localization;
using Prisarix.Platform;
using JetBrains.Annotations;

namespace Prisarix.OPS.Reports
{
  /// <summary>
  /// Totals row; the strings are formatted by whoever fills the row.
  /// </summary>
  [OpsCurrentTable(Text = OpsCoreLocalizationDictionary.ЗаписьТаблицыОтчетаТоков_итого_)]
  [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
  public class OpsCurrentSummaryRecord : OpsCurrentRecord
  {    
    [OpsCurrentTableField (Text = PlatformLocalizationDictionary.Наименование)]    
    [UsedImplicitly]
    public string Text { get; set; }

    /// <summary>
    /// StandBy and Alarm use the same column captions as the numeric fields of the device rows.
    /// </summary>
    [OpsCurrentTableField (Text = OpsCoreLocalizationDictionary.ДежурномРежим)]
    [UsedImplicitly]
    public string StandBy { get; set; }

    [OpsCurrentTableField (Text = OpsCoreLocalizationDictionary.Режим_Пожар_)]
    [UsedImplicitly]
    public string Alarm { get; set; }

    
  }
}
