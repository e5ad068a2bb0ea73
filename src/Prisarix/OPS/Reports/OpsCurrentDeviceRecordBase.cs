/*
 * Shared fields of current-table records: standby and alarm currents, device name, a multiplier
 * with its display string, the parent control device and a quantity. The currents keep full
 * precision when set and are rounded only when read.
 */
using Prisarix.Extensions;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Localization;
using Prisarix.Platform;
using JetBrains.Annotations;

namespace Prisarix.OPS.Reports
{
  public class OpsCurrentDeviceRecordBase : OpsCurrentRecord
  {
    private double _standBy;
    private double _alarm;

    [OpsCurrentTableField (Text = OpsCoreLocalizationDictionary.ДежурномРежим)]
    [UsedImplicitly]
    public double StandBy
    {
      // A stored 0.127 reads back as 0.13, while the field still holds the unrounded value.
      get => System.Math.Round(_standBy, 2);
      set => _standBy = value;
    }

    [OpsCurrentTableField (Text = OpsCoreLocalizationDictionary.Режим_Пожар_)]
    [UsedImplicitly]
    public double Alarm
    {
      get => System.Math.Round(_alarm, 2);
      set => _alarm = value;
    }

    [OpsCurrentTableField (Text = OpsCoreLocalizationDictionary.Прибор)]
    [UsedImplicitly]
    public string DeviceName { get; set; }

    [OpsCurrentTableField (Text = OpsCoreLocalizationDictionary.Коэффициент)]
    [UsedImplicitly]
    public double K { get; set; }

    /// <summary>
    /// Empty when K equals 1 within the EqualsWithEpsilon tolerance; otherwise "x" followed by K
    /// formatted by DoubleParser.
    /// </summary>
    [UsedImplicitly]
    [OpsCurrentTableField (Text = OpsCoreLocalizationDictionary.Множитель)]
    public string CoefString => !K.EqualsWithEpsilon(1) ? "x" + DoubleParser.ToString(K, null) : string.Empty;

    [OpsCurrentTableField (Text = OpsCoreLocalizationDictionary.Родитель)]
    public ICurrentControlDevice ParentDevice { get; set; }

    /// <summary>
    /// Each record counts as one item unless it is set otherwise.
    /// </summary>
    [OpsCurrentTableField (Text = PlatformLocalizationDictionary.Количество)]
    public int Count { get; set; } = 1;
  }
}
