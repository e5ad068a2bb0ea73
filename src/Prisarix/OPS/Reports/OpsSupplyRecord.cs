/*
 * Builds a current-table row for one reserve power supply. The row keeps the supply passed to its
 * constructor and reads the name, database entry and maximum duty and fire currents from it each
 * time a value is requested. Values are therefore computed on every read, never cached.
 */
using Prisarix.Acad;
using Prisarix.Common.Guard;
using Prisarix.Extensions;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Localization;
using Prisarix.Platform;
using Prisarix.Studio.DocCore;
using JetBrains.Annotations;
using Prisarix.Platform.Localization;

namespace Prisarix.OPS.Reports
{
  /// <summary>
  /// Report row that shows the current drawn from one reserve power supply.
  /// </summary>
  [DocSubPattern(SchemaName = "CurrentTablePattern", Text = OpsCoreLocalizationDictionary.СтруктураОтчета)]
  [OpsCurrentTable(Text = OpsCoreLocalizationDictionary.ЗаписьТаблицыОтчетаТоков)]
  [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
  public class OpsSupplyRecord : OpsCurrentRecord, ISupplyRecord
  {
    private readonly IOpsReservePowerSupply _powerSupply;

    public OpsSupplyRecord(IOpsReservePowerSupply powerSupply)
    {
      // A null supply is rejected here, so Text, StandBy and Alarm can read the supply without
      // checks.
      Guard.ThrowIf.Argument.IsNull(powerSupply, nameof(powerSupply));
      _powerSupply = powerSupply;
    }

    /// <summary>
    /// The second placeholder gets the supply's database name, or "-" when the supply has no
    /// database entry.
    /// </summary>
    [OpsCurrentTableField (Text = PlatformLocalizationDictionary.Наименование)]    
    [UsedImplicitly]
    public string Text => string.Format(OpsCoreLocalizationDictionary.ТокопотреблениеОтИсточникаПитания_0___1__.GetLocalizedString(), Supply.TitleName, Supply.DbRef != null ? Supply.DbRef.DbName : "-");

    /// <summary>
    /// The current is rounded to two decimals before it is formatted, so 0.456 is shown as 0.46.
    /// </summary>
    [OpsCurrentTableField (Text = OpsCoreLocalizationDictionary.ДежурномРежим)]
    [UsedImplicitly]
    public string StandBy => DoubleParser.ToString(System.Math.Round(_powerSupply.MaxDutyCurrent, 2), null);

    [OpsCurrentTableField (Text = OpsCoreLocalizationDictionary.Режим_Пожар_)]
    [UsedImplicitly]
    public string Alarm => DoubleParser.ToString(System.Math.Round(_powerSupply.MaxFireCurrent, 2), null);

    /// <summary>
    /// Supply exposes the same supply object as an IAcadObject to satisfy ISupplyRecord, and Text
    /// reads TitleName and DbRef through it.
    /// </summary>
    public IAcadObject Supply => _powerSupply;
  }
}
