/*
 * Presents one room and its worst-case notifier as a row of the sound alarm calculation. Values
 * are read live from the room contour's OpsRoomExtension and from the IOpsNotifier, not stored as
 * copies. Column-annotated properties numbered 1 to 16 expose grid values, and OpsSoundTableField
 * properties expose report fields. Editable setters check the input, write to the contour or the
 * notifier, and persist it with Save or SaveMe. They then either ask the owning table to refresh
 * through UpdateRoomData or raise PropertyChanged through UpdateRecord. Values that do not apply
 * to the notifier or the room show the dash constant instead of a number.
 */
using Prisarix.Acad;
using Prisarix.CAE.Localization;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.Common.Guard;
using Prisarix.Extensions;
using Prisarix.Kit.Editors;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.OPS.Db.DbTables.BaseItems;
using Prisarix.OPS.Db.DbTables.DbDevices;
using Prisarix.OPS.Db.Enums;
using Prisarix.OPS.Enums;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Localization;
using Prisarix.OPS.OpsContours;
using Prisarix.OPS.SoundService.Rules;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using System.ComponentModel;
using System.Windows.Media;
using JetBrains.Annotations;

namespace Prisarix.OPS.Reports
{
  /// <summary>
  /// Без умолчаний. Нужно определить <see cref="Notifier"/> перед тем, как создавать запись о помещении.
  /// </summary>
  [OpsSoundTable(Text = OpsCoreLocalizationDictionary.ЗаписьТаблицыОтчетаОповещения)]
  [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
  public sealed class OpsSoundAlarmRoomRecord : INotifyPropertyChanged, IOpsSoundAlarmRoomRecord
  {
    /// <summary>
    /// Number of decimal places kept for the per-frequency sound levels in GetFrequencySoundL.
    /// </summary>
    private const int SoundPressureLevelPrecision = 2;
    /// <summary>
    /// Shown in place of a number when a value does not apply, for example power and SPL for a
    /// notifier whose IsPowerSPL is false.
    /// </summary>
    private const string NotApplicableValue = "–";
    /// <summary>
    /// Shared yellow brush returned by the three per-frequency colour properties.
    /// </summary>
    private static readonly Brush ReadOnlyBackColor = new SolidColorBrush(Colors.Yellow);

    /// <summary>
    /// Table and Notifier stay null here. Neither has a setter, so most properties need a record
    /// built with the other constructor.
    /// </summary>
    public OpsSoundAlarmRoomRecord()
    {
    }

    /// <summary>
    /// Binds the record to the table that UpdateRoomData calls back into and to the notifier that
    /// every notifier column reads.
    /// </summary>
    public OpsSoundAlarmRoomRecord(OpsSoundAlarmRoomRecordTable table, IOpsNotifier notifier)
    {
      Table = table;
      Notifier = notifier;
    }

    [UsedImplicitly]
    public OpsSoundAlarmRoomRecordTable Table { get; }
    
    [UsedImplicitly]
    [OpsSoundTableField(Text = OpsCoreLocalizationDictionary.Здание)]
    public string BuildingGroup { get; set; }

    [OpsSoundTableField(Text = WireCommonLocalizationDictionary.Помещение)]
    public RoomContour Contour { get; set; }
    
    /// <summary>
    /// The extension is looked up from Contour on every access, so edits made through the setters
    /// below go straight into the room's extension.
    /// </summary>
    [OpsSoundTableField(Text = ObjectLibOpsLocalizationDictionary.Тип_рабочей_зоны)]
    public OpsRoomExtension OpsRoomData => Contour.GetExtension<OpsRoomExtension>();

    [OpsSoundTableField(Name = "WorseNotifier", Text = ObjectLibOpsLocalizationDictionary.Худший_оповещатель)]
    public IOpsNotifier Notifier { get; }

    [OpsSoundTableField(Name = "UsedMountTypes", Text = OpsCoreLocalizationDictionary.ТипУстановки)]
    public string MountType  => GetMountTypeString();

    /// <summary>
    /// Returns an empty string when the notifier has no Db entry or that entry has no mount type.
    /// </summary>
    private string GetMountTypeString()
    {
      return Notifier.Db?.MountType != null ? Notifier.Db.MountType.GetStringValue() : string.Empty;
    }

    [ColumnInfo(Text = CaeProjectLocalizationDictionary.ИмяПомещения, ColumnNumber = 1, Width = 20, ReadOnly = true)]
    public string SndRoomName => Contour.RoomName;

    /// <summary>
    /// Same yellow as the other fixed colour properties. Only SPL max and SPL L choose their colour
    /// from the value.
    /// </summary>
    public Brush SndRoomNameBackColor => new SolidColorBrush(Colors.Yellow);

    [ColumnInfo(
      Text = OpsCoreLocalizationDictionary.NoiseSoundPressureLevelColumn,
      ColumnNumber = 2,
      Width = 20)]
    public double SndNoiseLevel
    {
      get => OpsRoomData.NoiseLevel;
      set
      {
        // Writes the room's noise level and saves the contour first, so the change is stored
        // before the table's UpdateRoomData is handed this record.
        OpsRoomData.NoiseLevel = value;
        Contour.Save();
        UpdateRoomData();
      }
    }

    [ColumnInfo(
      Text = OpsCoreLocalizationDictionary.SoundPressureLevelExcessColumn,
      ColumnNumber = 3,
      Width = 20)]
    public double SndDeltaOverhead
    {
      get => OpsRoomData.ConstantSoundLevelOverheadStatic;
      set
      {
        // Follows the same save-then-refresh sequence as the noise level column.
        OpsRoomData.ConstantSoundLevelOverheadStatic = value;
        Contour.Save();
        UpdateRoomData();
      }
    }

    /// <summary>
    /// Требуемый уровень звукового давления см. <see cref="OpsRoomExtension.SoundLevel"/>.
    /// </summary>
    [ColumnInfo(
      Text = OpsCoreLocalizationDictionary.RequiredSoundPressureLevelColumn,
      ColumnNumber = 4,
      Width = 20,
      ReadOnly = true)]
    public double SndReqLevel => OpsRoomData.SoundLevel;

    public Brush SndReqLevelBackColor => new SolidColorBrush(Colors.Yellow);

    [ColumnInfo(
      Text = OpsCoreLocalizationDictionary.Маркировка_Оповещатель,
      ColumnNumber = 5,
      Width = 30,
      Editor = typeof(SelectObjectEditor<SndNotifierSelector>))]
    public string SndNotifier
    {
      // Rebuilt from the notifier on every read. For example, label N1, Db name X and mount type M
      // give "N1/X [M]"; with no Db the result is "N1/ []".
      get => $"{Notifier.Label}/{Notifier.Db?.DbName} [{MountType}]";
      // Assigned text is discarded; the column always reflects Notifier.
      set { }
    }

    /// <summary>
    /// Report text without the mount type. A missing Db leaves a trailing slash, for example "N1/".
    /// </summary>
    [OpsSoundTableField(Text = OpsCoreLocalizationDictionary.Маркировка_Оповещатель)]
    public string NotifierLableAndBd => Notifier.Label + "/" + Notifier.Db?.DbName;

    [ColumnInfo(
      Text = PlatformLocalizationDictionary.Высота,
      ColumnNumber = 6,
      Width = 20)]
    public double HeightNotifier
    {
      get => Notifier.MountingHeightMm;
      set
      {
        // Negative heights are ignored without saving; zero is accepted.
        if (value < 0)
          return;
        Notifier.MountingHeightMm = value;
        Notifier.SaveMe();
        // Change events are raised after the notifier is saved, so dependent columns reread the
        // stored state.
        UpdateRecord();
      }
    }

    [ColumnInfo(
      Text = OpsCoreLocalizationDictionary.NДин__Шт,
      ColumnNumber = 7,
      Width = 20)]
    public int SndNotifierCount
    {
      get => Notifier.NotifiersCount;
      set
      {
        // Counts below one are ignored without saving.
        if (value < 1)
          return;
        Notifier.NotifiersCount = value;
        Notifier.SaveMe();
        UpdateRecord();
      }
    }

    /// <summary>
    /// Shows the dash when the notifier has no Db or is not a power/SPL notifier. Otherwise it
    /// shows the Db sound level in invariant culture.
    /// </summary>
    [ColumnInfo(Text = OpsCoreLocalizationDictionary.SPL_1Вт_м_, ColumnNumber = 8, Width = 20, ReadOnly = true)]
    public string SndSPL => Notifier.Db == null ? NotApplicableValue : GetPowerSplValue(ToGridString(Notifier.Db.SoundLevel));

    public Brush SndSPLBackColor => new SolidColorBrush(Colors.Yellow);

    /// <summary>
    /// <see cref="IOpsNotifier.Power"/>.
    /// </summary>
    [ColumnInfo(Text = OpsCoreLocalizationDictionary.Pдин_Вт, ColumnNumber = 9, Width = 20)]
    public string SndPower
    {
      get => GetPowerSplValue(ToGridString(Notifier.Power));
      set
      {
        // A null value throws here; other bad input is dropped silently below.
        Guard.ThrowIf.Argument.IsNull(value, nameof(value));

        // Only power/SPL notifiers accept a power value. For other notifiers the value is ignored,
        // but change events are still raised.
        if (Notifier.IsPowerSPL)
        {
          // Text that cannot be parsed, or a parsed value of zero or less such as "-1", returns
          // before anything is saved or any event is raised.
          if (!value.TryParse(out var doubleValue) || doubleValue <= 0) return;

          Notifier.Power = doubleValue;
          Notifier.SaveMe();
        }

        UpdateRecord();
      }
    }

    [ColumnInfo(Text = ObjectLibOpsLocalizationDictionary.Уровень_звука__ДБ_А_, ColumnNumber = 10, Width = 20, ReadOnly = true)]
    public string SndSPLN => GetPowerSplValue(ToGridString(Notifier.SoundSum));

    [OpsSoundTableField(Text = OpsCoreLocalizationDictionary.Pдин_Вт)]
    [UsedImplicitly]
    public string ReportPower => GetPowerSplValue(DoubleParser.ToString(Notifier.Power, null));

    [OpsSoundTableField(Text = ObjectLibOpsLocalizationDictionary.Уровень_звука__ДБ_А_)]
    [UsedImplicitly]
    public string ReportSoundSum => GetPowerSplValue(DoubleParser.ToString(Notifier.SoundSum, null));

    /// <summary>
    /// Replaces any value with the dash unless the notifier is a power/SPL notifier.
    /// </summary>
    private string GetPowerSplValue(string value) => Notifier.IsPowerSPL ? value : NotApplicableValue;

    /// <summary>
    /// Invariant culture keeps the decimal point fixed, so 85.5 always becomes "85.5" whatever the
    /// UI culture.
    /// </summary>
    private static string ToGridString(double value)
    {
      return value.ToString(System.Globalization.CultureInfo.InvariantCulture);
    }

    public Brush SndSPLNBackColor => new SolidColorBrush(Colors.Yellow);

    [ColumnInfo(Text = OpsCoreLocalizationDictionary.SPL_max__ДБ, ColumnNumber = 11, Width = 20, ReadOnly = true)]
    public double SndSPLMax => Notifier.SoundMax;

    public Brush SndSPLMaxBackColor
    {
      // Above 120 the cell turns hot pink; 120 exactly, or less, stays powder blue.
      get => SndSPLMax > 120 ? new SolidColorBrush(Colors.HotPink) : new SolidColorBrush(Colors.PowderBlue);
    }

    [ColumnInfo(Text = OpsCoreLocalizationDictionary.L_отрезок_М, ColumnNumber = 12, Width = 20, ReadOnly = true)]
    public double SndSegmentL => Notifier.LSegmentLength;

    public Brush SndSegmentLBackColor => new SolidColorBrush(Colors.Yellow);

    [ColumnInfo(Text = OpsCoreLocalizationDictionary.SPL_L__ДБ, ColumnNumber = 13, Width = 20, ReadOnly = true)]
    public double SndSPLL => Notifier.SoundL;

    /// <summary>
    /// Green when OpsNotificationRules judges the level at segment L sufficient for the required
    /// room level, otherwise hot pink.
    /// </summary>
    public Brush SndSPLLBackColor => OpsNotificationRules.IsSoundLevelSufficient(SndSPLL, SndReqLevel)
      ? new SolidColorBrush(Colors.LawnGreen)
      : new SolidColorBrush(Colors.HotPink);

    [ColumnInfo(Text = OpsCoreLocalizationDictionary.SoundLA500Column, ColumnNumber = 14, Width = 20, ReadOnly = true)]
    public string SndSoundL500 => GetFrequencySoundL(SoundFrequency.F500);

    public Brush SndSoundL500BackColor => ReadOnlyBackColor;

    [ColumnInfo(Text = OpsCoreLocalizationDictionary.SoundLA2000Column, ColumnNumber = 15, Width = 20, ReadOnly = true)]
    public string SndSoundL2000 => GetFrequencySoundL(SoundFrequency.F2000);

    public Brush SndSoundL2000BackColor => ReadOnlyBackColor;

    [ColumnInfo(Text = OpsCoreLocalizationDictionary.SoundLA4000Column, ColumnNumber = 16, Width = 20, ReadOnly = true)]
    public string SndSoundL4000 => GetFrequencySoundL(SoundFrequency.F4000);

    public Brush SndSoundL4000BackColor => ReadOnlyBackColor;

    private string GetFrequencySoundL(SoundFrequency frequency)
    {
      // Returns the dash unless the notifier's Db type is Panel and the contour has an acoustic
      // mode that is frequency dependent. A missing Db also gives the dash, because its type
      // compares as null and so differs from Panel.
      if (Notifier.Db?.NotifierType != OpsNotifierTypeEnum.Panel || !OpsAcousticMode.TryForContour(Contour, out var acousticMode) || !acousticMode.IsFrequencyDependent)
      {
        return NotApplicableValue;
      }

      // Rounded to two places, so 71.456 becomes "71.46"; Math.Round uses banker's rounding by
      // default at exact midpoints.
      return ToGridString(System.Math.Round(Notifier.FrequencyLevels.GetSoundL(frequency), SoundPressureLevelPrecision));
    }

    /// <summary>
    /// Delegates to the owning table, which is set only through the two-argument constructor.
    /// </summary>
    public void UpdateRoomData() => Table.UpdateRoomData(this);

    public void UpdateRecord()
    {
      // The local copy keeps the handler list fixed between the null check and the calls.
      var temp = PropertyChanged;
      if (temp == null) return;

      temp(this, new PropertyChangedEventArgs(nameof(SndRoomName)));
      temp(this, new PropertyChangedEventArgs(nameof(SndNoiseLevel)));
      temp(this, new PropertyChangedEventArgs(nameof(SndReqLevel)));
      temp(this, new PropertyChangedEventArgs(nameof(SndNotifier)));
      temp(this, new PropertyChangedEventArgs(nameof(SndNotifierCount)));
      temp(this, new PropertyChangedEventArgs(nameof(SndSPL)));
      temp(this, new PropertyChangedEventArgs(nameof(SndPower)));
      temp(this, new PropertyChangedEventArgs(nameof(SndSPLN)));
      temp(this, new PropertyChangedEventArgs(nameof(SndSPLMax)));
      temp(this, new PropertyChangedEventArgs(nameof(SndSegmentL)));
      temp(this, new PropertyChangedEventArgs(nameof(SndSPLL)));
      temp(this, new PropertyChangedEventArgs(nameof(SndSoundL500)));
      temp(this, new PropertyChangedEventArgs(nameof(SndSoundL2000)));
      temp(this, new PropertyChangedEventArgs(nameof(SndSoundL4000)));
      temp(this, new PropertyChangedEventArgs(nameof(SndDeltaOverhead)));
      // The two value-dependent colours are raised together with the values; the fixed yellow
      // brushes never change and are not raised.
      temp(this, new PropertyChangedEventArgs(nameof(SndSPLMaxBackColor)));
      temp(this, new PropertyChangedEventArgs(nameof(SndSPLLBackColor)));
    }

    public event PropertyChangedEventHandler PropertyChanged;
  }
}
