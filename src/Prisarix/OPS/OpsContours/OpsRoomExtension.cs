/*
 * Holds the OPS settings attached to a room contour: fire-alarm notification and sound-pressure
 * parameters, plus how the room's fire zones are laid out for the room itself, under a raised
 * floor and above a raised ceiling. Setters that validate input skip the checks while
 * SerializationInProgress is set, so stored values load exactly as saved. Changing the
 * notification method or the noise level recomputes ConstantSoundLevelOverheadStatic through
 * OpsNotificationRules, and SoundLevel is derived from the two. Fire-zone wrappers are rebuilt on
 * each read from the parent contour's rectangles. The serialized per-rectangle data sits in
 * CustomFireZones, matched by rectangle name, and OnRectNameChanged keeps those names in step with
 * the contour.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.Acad.Module;
using Prisarix.Acad.UgoEditor;
using Prisarix.CAE.Localization;
using Prisarix.CAE.Model.Markers;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.CAE.RoomsAndFloors.Environment;
using Prisarix.CAE.RoomsAndFloors.EntityInstaller;
using Prisarix.Data;
using Prisarix.Extensions;
using Prisarix.Kit;
using Prisarix.Kit.Reflection;
using Prisarix.OPS.Enums;
using Prisarix.OPS.GostTable;
using Prisarix.OPS.Localization;
using Prisarix.OPS.Module.FireProtectionZone;
using Prisarix.OPS.OpsContours;
using Prisarix.OPS.OpsContours.PropertyVisible;
using static Prisarix.OPS.OpsContours.PropertyVisible.PropertyVisible;
using Prisarix.OPS.SoundService.Rules;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.SCS;
using Prisarix.Kit.Doc_Core.NoreCore;
using Prisarix.Studio;
using Prisarix.Studio.DocCore;

// ReSharper disable ConvertTypeCheckPatternToNullCheck

namespace Prisarix.OPS.OpsContours;

/// <summary>
/// Registered as an OPS-application extension of RoomContour; the UgoType attribute takes its
/// Version from the constant below.
/// </summary>
[OldNoteType("ScsRoomContour")]
[NoteTable(Text = ObjectLibOpsLocalizationDictionary.Room_Props)]
[ObjectExtension(typeof(RoomContour), ApplicationTypeEnum.OPS)]
[UgoType(5045, Text = ObjectLibOpsLocalizationDictionary.Room_Props, Version = Version)]
public sealed class OpsRoomExtension : AcadData, IOpsRoomExtension, IOpsFireProtectionZoneExtension, IOpsSoundPressureLevelExtension
{
    /// <summary>
    /// Supplied to the UgoType attribute on this class.
    /// </summary>
    public const int Version = 14;

    /// <summary>
    /// Hidden from the property grid (Visible = false) but still serialized; starts as NotRequired.
    /// </summary>
    [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.OpsRoomExtensionHasFireNotification))]
    [Prisarix.Reflection.PropertyOrder(406)]
    [UgoProperty]
    [Reflection.Property(
        Text = Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.HasFireNotification,
        Category = PlatformLocalizationDictionary.Common,
        Visible = false)]
    public ScsTypeOfFireNotification TypeOfFireNotification { get; set; } = ScsTypeOfFireNotification.NotRequired;

    /// <summary>
    /// Shown read-only in the grid and edited through UgoCollectionEditor; serialized as a list of
    /// FireProtectionZone items.
    /// </summary>
    [Reflection.Property(
        Text = CaeProjectLocalizationDictionary.ScsLineSection,
        Category = CaeProjectLocalizationDictionary.Fire,
        ItemType = typeof(FireProtectionZone),
        ReadOnly = true)]
    [UgoProperty(PrpType = PropertyType.Serializable, ItemType = typeof(FireProtectionZone))]
    [Editor(typeof(UgoCollectionEditor), typeof(UITypeEditor))]
    [NoteField(Text = ObjectLibOpsLocalizationDictionary.FireProtectionSection)]
    public List<FireProtectionZone> FireZones { get; set; } = new List<FireProtectionZone>();

    /// <summary>
    /// CustomFireZones has a private setter, so it is created here; every other field gets its
    /// default from its initializer.
    /// </summary>
    public OpsRoomExtension(IAcadNet net)
        : base(net) =>
            CustomFireZones = new List<OpsRoomFireZone>();

    [Reflection.PropertyOrder(400)]
    [Reflection.Property(Text = OpsCoreLocalizationDictionary.FireAlarmNotificationMethod,
        Category = Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.Parameters,
        ReadOnly = true)]
    [DynamicPropertyFilter(typeof(IsFireAlarmAndEvacuationSystem))]
    [UgoProperty]
    public FireAlarmNotificationMethod FireAlarmNotificationMethod
    {
        get => _fireAlarmNotificationMethod;
        // Setting the method outside serialization also resets the sound-level excess to the rule
        // default for the new method.
        set
        {
            // While loading, only the field is stored, so the saved
            // ConstantSoundLevelOverheadStatic is not replaced by a recomputed default.
            if (SerializationInProgress)
            {
                _fireAlarmNotificationMethod = value;
                return;
            }

            _fireAlarmNotificationMethod = value;
            UpdateDefaultSoundLevelExcess();
        }
    }

    /// <summary>
    /// Recomputes the default excess from the current method and NoiseLevel and stores it through
    /// the validated setter, so a negative result from the rules leaves the old value unchanged.
    /// Called from the setters of FireAlarmNotificationMethod and NoiseLevel.
    /// </summary>
    public void UpdateDefaultSoundLevelExcess()
    {
        var warnZone = this.FindWarningZone();

        // When FindWarningZone returns no zone, null is passed in place of the method, so the
        // rules pick the value for a room outside any warning zone.
        FireAlarmNotificationMethod? notificationMethod = warnZone is null
            ? null
            : FireAlarmNotificationMethod;

        ConstantSoundLevelOverheadStatic =
            OpsNotificationRules.GetDefaultSoundLevelExcessDba(notificationMethod, NoiseLevel);
    }

    /// <summary>
    /// Initial notification method for a new room.
    /// </summary>
    private FireAlarmNotificationMethod _fireAlarmNotificationMethod =
        FireAlarmNotificationMethod.VoiceAlarm;

    [Reflection.PropertyOrder(401)]
    [Reflection.Property(Text = Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.NoiseLevel_,
        Category = Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.Parameters,
        EditorType = typeof(NoiseLevelEditor))]
    [RoomExplField(Text = Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.NoiseLevel_)]
    [UgoProperty]
    public double NoiseLevel
    {
        get => _noiseLevel;
        set
        {
            // Loaded values bypass both the negative check and the recompute below.
            if (SerializationInProgress)
            {
                _noiseLevel = value;
                return;
            }

            // A value that Less reports below zero is dropped silently; the stored level and the
            // excess stay as they were.
            if (value.Less(0.0))
            {
                return;
            }

            // The field must be updated before the recompute, because
            // UpdateDefaultSoundLevelExcess reads NoiseLevel.
            _noiseLevel = value;
            UpdateDefaultSoundLevelExcess();
        }
    }

    private double _noiseLevel;

    /// <summary>
    /// The excess added to NoiseLevel to give SoundLevel; users may override it, but a later change
    /// of method or noise level overwrites it with the rule default.
    /// </summary>
    [Reflection.PropertyOrder(402)]
    [Reflection.Property(
        Text = OpsCoreLocalizationDictionary.SoundPressureLevelExcess_deltaSPL_dBA,
        Category = Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.Parameters)]
    [UgoProperty(DefValue = 15.0)]
    public double ConstantSoundLevelOverheadStatic
    {
        get => _constantSoundLevelOverheadStatic;
        set
        {
            if (SerializationInProgress)
            {
                _constantSoundLevelOverheadStatic = value;
                return;
            }

            // Only values that GreaterOrEqual accepts as at least zero are stored; anything else
            // keeps the previous value and raises no error.
            if (value.GreaterOrEqual(0.0))
            {
                _constantSoundLevelOverheadStatic = value;
            }
        }
    }

    /// <summary>
    /// Matches the DefValue of 15 declared on the property's UgoProperty attribute.
    /// </summary>
    private double _constantSoundLevelOverheadStatic = 15.0;

    /// <summary>
    /// Computed and not serialized; for example, NoiseLevel 60 plus an excess of 15 gives 75.
    /// </summary>
    [NoteField(Text = Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.Level)]
    [Prisarix.Reflection.PropertyOrder(403)]
    [Reflection.Property(Text = Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.Level,
        Category = Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.Parameters,
        ReadOnly = true)]
    [RoomExplField(Text = Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.SoundLevel)]
    public double SoundLevel => NoiseLevel + ConstantSoundLevelOverheadStatic;

    /// <summary>
    /// Shown only when the IsSoundFireAlarmNotificationMethod filter allows it; rejects negative
    /// values outside serialization.
    /// </summary>
    [Reflection.PropertyOrder(404)]
    [Reflection.Property(
        Text = OpsCoreLocalizationDictionary.MinimumSoundPressureLevel_SPLmin_dBA,
        Category = Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.Parameters)]
    [DynamicPropertyFilter(typeof(IsSoundFireAlarmNotificationMethod))]
    [UgoProperty(DefValue = 65.0)]
    public double MinimumSoundPressureLevel
    {
        get => _minimumSoundPressureLevel;
        set
        {
            if (SerializationInProgress)
            {
                _minimumSoundPressureLevel = value;
                return;
            }

            // Same rule as the other levels: a negative input outside serialization is ignored.
            if (value.GreaterOrEqual(0.0))
            {
                _minimumSoundPressureLevel = value;
            }
        }
    }

    /// <summary>
    /// Matches DefValue 65 on the attribute.
    /// </summary>
    private double _minimumSoundPressureLevel = 65.0;

    /// <summary>
    /// Upper sound-pressure bound, shown under the same filter as the minimum; the setter does not
    /// check it against the minimum.
    /// </summary>
    [Reflection.PropertyOrder(405)]
    [Reflection.Property(
        Text = OpsCoreLocalizationDictionary.MaximumSoundPressureLevel_SPLmax_DBA,
        Category = Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.Parameters)]
    [DynamicPropertyFilter(typeof(IsSoundFireAlarmNotificationMethod))]
    [UgoProperty(DefValue = 110.0)]
    public double MaximumSoundPressureLevel
    {
        get => _maximumSoundPressureLevel;
        set
        {
            if (SerializationInProgress)
            {
                _maximumSoundPressureLevel = value;
                return;
            }

            if (value.GreaterOrEqual(0.0))
            {
                _maximumSoundPressureLevel = value;
            }
        }
    }

    /// <summary>
    /// Matches DefValue 110 on the attribute.
    /// </summary>
    private double _maximumSoundPressureLevel = 110.0;

    /// <summary>
    /// Calculated minimum and maximum levels per frequency; each of the eight Calculated*
    /// properties below reads or writes one bound of one frequency in this shared store.
    /// </summary>
    private readonly OpsCalculatedSoundPressureLevels _calculatedLevels = new();

    /// <summary>
    /// Returns the stored range for the given frequency as held by the store.
    /// </summary>
    public SoundPressureLevelRange GetCalculatedRange(Prisarix.OPS.Enums.SoundFrequency frequency)
    {
        return _calculatedLevels.Get(frequency);
    }

    /// <summary>
    /// Replaces both bounds for the frequency at once, whereas the individual properties change one
    /// bound at a time.
    /// </summary>
    public void SetCalculatedRange(Prisarix.OPS.Enums.SoundFrequency frequency, SoundPressureLevelRange range)
    {
        _calculatedLevels.Set(frequency, range);
    }

    [Reflection.PropertyOrder(406)]
    [UgoProperty]
    [Reflection.Property(Text = OpsCoreLocalizationDictionary.CalculatedMinimumSoundPressureLevel500Hz_SPLminP_dBA,
        Category = Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.Parameters,
        ReadOnly = true)]
    [DynamicPropertyFilter(typeof(IsPerFrequencyCheckRequired))]
    [PropertyMask(typeof(RoundToSecondDecimalPlacesDoubleFormatter))]
    public double CalculatedMinimumSoundPressureLevel500Hz
    {
        // Bound for the 500 Hz entry; the grid shows it only when the IsPerFrequencyCheckRequired
        // filter allows it.
        get => _calculatedLevels.Get(Prisarix.OPS.Enums.SoundFrequency.Freq500Hz).Minimum;
        set => _calculatedLevels.SetMinimum(Prisarix.OPS.Enums.SoundFrequency.Freq500Hz, value);
    }

    [Reflection.PropertyOrder(407)]
    [UgoProperty]
    [Reflection.Property(Text = OpsCoreLocalizationDictionary.CalculatedMaximumSoundPressureLevel500Hz_SPLmaxP_dBA,
        Category = Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.Parameters,
        ReadOnly = true)]
    [DynamicPropertyFilter(typeof(IsPerFrequencyCheckRequired))]
    [PropertyMask(typeof(RoundToSecondDecimalPlacesDoubleFormatter))]
    public double CalculatedMaximumSoundPressureLevel500Hz
    {
        get => _calculatedLevels.Get(Prisarix.OPS.Enums.SoundFrequency.Freq500Hz).Maximum;
        set => _calculatedLevels.SetMaximum(Prisarix.OPS.Enums.SoundFrequency.Freq500Hz, value);
    }

    /// <summary>
    /// The 1000 Hz pair has no frequency in its name and no DynamicPropertyFilter, so it is not
    /// hidden by the per-frequency check.
    /// </summary>
    [Reflection.PropertyOrder(408)]
    [UgoProperty]
    [Reflection.Property(Text = OpsCoreLocalizationDictionary.CalculatedMinimumSoundPressureLevel_SPLminP_dBA,
        Category = Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.Parameters,
        ReadOnly = true)]
    [PropertyMask(typeof(RoundToSecondDecimalPlacesDoubleFormatter))]
    public double CalculatedMinimumSoundPressureLevel
    {
        get => _calculatedLevels.Get(Prisarix.OPS.Enums.SoundFrequency.Freq1000Hz).Minimum;
        set => _calculatedLevels.SetMinimum(Prisarix.OPS.Enums.SoundFrequency.Freq1000Hz, value);
    }

    [Reflection.PropertyOrder(409)]
    [UgoProperty]
    [Reflection.Property(Text = OpsCoreLocalizationDictionary.CalculatedMaximumSoundPressureLevel_SPLmaxP_dBA,
        Category = Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.Parameters,
        ReadOnly = true)]
    [PropertyMask(typeof(RoundToSecondDecimalPlacesDoubleFormatter))]
    public double CalculatedMaximumSoundPressureLevel
    {
        get => _calculatedLevels.Get(Prisarix.OPS.Enums.SoundFrequency.Freq1000Hz).Maximum;
        set => _calculatedLevels.SetMaximum(Prisarix.OPS.Enums.SoundFrequency.Freq1000Hz, value);
    }

    /// <summary>
    /// 2000 Hz entry, filtered like the 500 Hz pair.
    /// </summary>
    [Reflection.PropertyOrder(410)]
    [UgoProperty]
    [Reflection.Property(Text = OpsCoreLocalizationDictionary.CalculatedMinimumSoundPressureLevel2000Hz_SPLminP_dBA,
        Category = Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.Parameters,
        ReadOnly = true)]
    [DynamicPropertyFilter(typeof(IsPerFrequencyCheckRequired))]
    [PropertyMask(typeof(RoundToSecondDecimalPlacesDoubleFormatter))]
    public double CalculatedMinimumSoundPressureLevel2000Hz
    {
        get => _calculatedLevels.Get(Prisarix.OPS.Enums.SoundFrequency.Freq2000Hz).Minimum;
        set => _calculatedLevels.SetMinimum(Prisarix.OPS.Enums.SoundFrequency.Freq2000Hz, value);
    }

    [Reflection.PropertyOrder(411)]
    [UgoProperty]
    [Reflection.Property(Text = OpsCoreLocalizationDictionary.CalculatedMaximumSoundPressureLevel2000Hz_SPLmaxP_dBA,
        Category = Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.Parameters,
        ReadOnly = true)]
    [DynamicPropertyFilter(typeof(IsPerFrequencyCheckRequired))]
    [PropertyMask(typeof(RoundToSecondDecimalPlacesDoubleFormatter))]
    public double CalculatedMaximumSoundPressureLevel2000Hz
    {
        get => _calculatedLevels.Get(Prisarix.OPS.Enums.SoundFrequency.Freq2000Hz).Maximum;
        set => _calculatedLevels.SetMaximum(Prisarix.OPS.Enums.SoundFrequency.Freq2000Hz, value);
    }

    /// <summary>
    /// 4000 Hz entry, filtered like the 500 Hz pair.
    /// </summary>
    [Reflection.PropertyOrder(412)]
    [UgoProperty]
    [Reflection.Property(Text = OpsCoreLocalizationDictionary.CalculatedMinimumSoundPressureLevel4000Hz_SPLminP_dBA,
        Category = Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.Parameters,
        ReadOnly = true)]
    [DynamicPropertyFilter(typeof(IsPerFrequencyCheckRequired))]
    [PropertyMask(typeof(RoundToSecondDecimalPlacesDoubleFormatter))]
    public double CalculatedMinimumSoundPressureLevel4000Hz
    {
        get => _calculatedLevels.Get(Prisarix.OPS.Enums.SoundFrequency.Freq4000Hz).Minimum;
        set => _calculatedLevels.SetMinimum(Prisarix.OPS.Enums.SoundFrequency.Freq4000Hz, value);
    }

    [Reflection.PropertyOrder(413)]
    [UgoProperty]
    [Reflection.Property(Text = OpsCoreLocalizationDictionary.CalculatedMaximumSoundPressureLevel4000Hz_SPLmaxP_dBA,
        Category = Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.Parameters,
        ReadOnly = true)]
    [DynamicPropertyFilter(typeof(IsPerFrequencyCheckRequired))]
    [PropertyMask(typeof(RoundToSecondDecimalPlacesDoubleFormatter))]
    public double CalculatedMaximumSoundPressureLevel4000Hz
    {
        get => _calculatedLevels.Get(Prisarix.OPS.Enums.SoundFrequency.Freq4000Hz).Maximum;
        set => _calculatedLevels.SetMaximum(Prisarix.OPS.Enums.SoundFrequency.Freq4000Hz, value);
    }

    /// <summary>
    /// Height in millimetres, 1500 by default; negative values are refused outside serialization.
    /// </summary>
    [Reflection.PropertyOrder(414)]
    [UgoProperty(DefValue = 1500.0)]
    [Reflection.Property(
        Text = OpsCoreLocalizationDictionary.SoundPressureLevelMeasurementHeight_Mm,
        Category = Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.Parameters)]
    [RoomExplField(Text = OpsCoreLocalizationDictionary.SoundPressureLevelMeasurementHeight_Mm)]
    public double SoundPressureLevelMeasurementHeightMm
    {
        get => _soundPressureLevelMeasurementHeightMm;
        set
        {
            if (SerializationInProgress)
            {
                _soundPressureLevelMeasurementHeightMm = value;
                return;
            }

            if (value.GreaterOrEqual(0.0))
            {
                _soundPressureLevelMeasurementHeightMm = value;
            }
        }
    }

    private double _soundPressureLevelMeasurementHeightMm = 1500.0;

    /// <summary>
    /// The acoustic interface takes the required notifier level from the derived SoundLevel, so it
    /// follows both the noise level and the excess.
    /// </summary>
    double IOpsAcousticContourExtension.RequiredNotifierSoundLevel => SoundLevel;

    /// <summary>
    /// Used when a label is empty: the contour's room name, or a localized fallback when there is
    /// no contour or its RoomName is null. An empty RoomName is returned as it is, since ?? tests
    /// only for null.
    /// </summary>
    private string DefaultFireZoneName =>
        Contour?.RoomName ??
        Prisarix.Platform.Localization.LocalizationManagerExtension
            .GetLocalizedString<ObjectLibOpsLocalizationDictionary>(
                ObjectLibOpsLocalizationDictionary.Floor);

    /// <summary>
    /// Chooses between one zone for the whole room and zones per contour rectangle; the
    /// DynamicPropertyFilter types on the properties below read this value to decide what is shown.
    /// </summary>
    [Reflection.PropertyOrder(100)]
    [UgoProperty(DefValue = OpsRoomFireZoneStructure.EntireRoomZone)]
    [Reflection.Property(Text = ObjectLibOpsLocalizationDictionary.RoomFireZoneStructure,
        Category = CaeProjectLocalizationDictionary.FireProtection)]
    public OpsRoomFireZoneStructure FireZoneStructure { get; set; }

    /// <summary>
    /// Stored label; empty means "use the default", which RoomFireZoneLabelPrp substitutes on read.
    /// </summary>
    [UgoProperty(DefValue = "")] public string RoomFireZoneLabel { get; set; }

    [Reflection.PropertyOrder(101)]
    [DynamicPropertyFilter(typeof(OpsRoomExtensionIsEntireFireZone))]
    [Reflection.Property(Text = PlatformLocalizationDictionary.Name,
        Category = CaeProjectLocalizationDictionary.FireProtection)]
    public string RoomFireZoneLabelPrp
    {
        // For example, an empty label on a room named "101" displays as "101".
        get => string.IsNullOrEmpty(RoomFireZoneLabel) ? DefaultFireZoneName : RoomFireZoneLabel;
        set => RoomFireZoneLabel = value;
    }

    [Reflection.PropertyOrder(102)]
    [UgoProperty]
    [DynamicPropertyFilter(typeof(OpsRoomExtensionIsEntireFireZone))]
    [Reflection.Property(Text = ObjectLibOpsLocalizationDictionary.FireSensorActivationAlgorithm,
        Category = CaeProjectLocalizationDictionary.FireProtection)]
    public OpsFpInstallAlgorithms FireSensorAlgorithm { get; set; }

    [Reflection.PropertyOrder(103)]
    [UgoProperty]
    [Reflection.Property(Text = ObjectLibOpsLocalizationDictionary.TwinInstallMethod,
        Category = CaeProjectLocalizationDictionary.FireProtection)]
    public TwinInstallMethod TwinSensorInstallMethod { get; set; }

    /// <summary>
    /// Builds a fresh list on every read, one wrapper per contour rectangle for the room install
    /// place, and returns an empty list when there is no contour; nothing is cached here.
    /// </summary>
    [Reflection.PropertyOrder(104)]
    [DynamicPropertyFilter(typeof(OpsRoomExtensionIsCompoundFireZone))]
    [Reflection.Property(Text = ObjectLibOpsLocalizationDictionary.SizeByZonesRect,
        Category = CaeProjectLocalizationDictionary.FireProtection)]
    public List<OpsRoomFireZonePrpWrapper> RoomFireZones =>
        Contour?.GetContourRects().Select(rect =>
                new OpsRoomFireZonePrpWrapper(this, OpsFpsInstPlace.Room, rect)).ToList() ??
        new List<OpsRoomFireZonePrpWrapper>();

    [Reflection.PropertyOrder(401)]
    [UgoProperty]
    [Reflection.Property(Text = Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.HasRaisedFloor,
        Category = CaeProjectLocalizationDictionary.FireProtectionFloor)]
    public bool HasRaisedFloor { get; set; }

    /// <summary>
    /// Serialized in metres and converted to the millimetre property, which has no UgoProperty of
    /// its own, so the floor height is persisted through this property: 0.3 becomes 300 mm.
    /// </summary>
    [UgoProperty]
    [Obsolete]
    public double RaisedFloorHeight
    {
        get => RaisedFloorHeightMm / 1000.0;
        set => RaisedFloorHeightMm = value * 1000.0;
    }

    [DynamicPropertyFilter(typeof(OpsRoomExtensionHasRaisedFloor))]
    [Reflection.PropertyOrder(402)]
    [Reflection.Property(Text = Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.RaisedFloorHeightMm,
        Category = CaeProjectLocalizationDictionary.FireProtectionFloor)]
    public double RaisedFloorHeightMm { get; set; }

    /// <summary>
    /// Stored floor-zone label; empty falls back to the default name with "-F".
    /// </summary>
    [UgoProperty(DefValue = "")] public string FloorFireZoneLabel { get; set; }

    [Reflection.PropertyOrder(403)]
    [DynamicPropertyFilter(typeof(OpsRoomExtensionHasRaisedFloorAndEntireFireZoneStructure))]
    [Reflection.Property(Text = PlatformLocalizationDictionary.Name,
        Category = CaeProjectLocalizationDictionary.FireProtectionFloor)]
    public string FloorFireZoneLabelPrp
    {
        // For example, room "101" with no label gives "101-F".
        get => string.IsNullOrEmpty(FloorFireZoneLabel) ? DefaultFireZoneName + "-F" : FloorFireZoneLabel;
        set => FloorFireZoneLabel = value;
    }

    /// <summary>
    /// Empty whenever HasRaisedFloor is false, even if the contour has rectangles.
    /// </summary>
    [Reflection.PropertyOrder(403)]
    [DynamicPropertyFilter(typeof(OpsRoomExtensionHasRaisedFloorAndCompoundFireZoneStructure))]
    [Reflection.Property(Text = ObjectLibOpsLocalizationDictionary.SizeByZoneRectUnderside,
        Category = CaeProjectLocalizationDictionary.FireProtectionFloor)]
    public List<OpsRoomFireZonePrpWrapper> FloorFireZones =>
        !HasRaisedFloor
            ? new()
            : Contour?.GetContourRects().Select(rect =>
                    new OpsRoomFireZonePrpWrapper(this, OpsFpsInstPlace.UnderFloor, rect)).ToList() ??
              new List<OpsRoomFireZonePrpWrapper>();

    [UgoProperty]
    [Reflection.PropertyOrder(406)]
    [DynamicPropertyFilter(typeof(OpsRoomExtensionHasRaisedFloorAndEntireFireZoneStructure))]
    [Reflection.Property(Text = ObjectLibOpsLocalizationDictionary.FireSensorActivationAlgorithm,
        Category = CaeProjectLocalizationDictionary.FireProtectionFloor)]
    public OpsFpInstallAlgorithms FloorFireSensorAlgorithm { get; set; }

    /// <summary>
    /// Enables the ceiling-space zone properties shown under the HasRaisedCeil filters.
    /// </summary>
    [Reflection.PropertyOrder(403)]
    [UgoProperty]
    [Reflection.Property(Text = Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.HasRaisedCeil,
        Category = CaeProjectLocalizationDictionary.FireProtectionCeil)]
    public bool HasRaisedCeil { get; set; }

    /// <summary>
    /// Persists the ceiling height in metres and converts it to millimetres, as RaisedFloorHeight
    /// does for the floor.
    /// </summary>
    [UgoProperty]
    [Obsolete]
    public double RaisedCeilHeight
    {
        get => RaisedCeilHeightMm / 1000.0;
        set => RaisedCeilHeightMm = value * 1000.0;
    }

    [DynamicPropertyFilter(typeof(OpsRoomExtensionHasRaisedCeil))]
    [Reflection.PropertyOrder(404)]
    [Reflection.Property(Text = Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.RaisedCeilHeightMm,
        Category = CaeProjectLocalizationDictionary.FireProtectionCeil)]
    public double RaisedCeilHeightMm { get; set; }

    /// <summary>
    /// Stored ceiling-zone label; empty falls back to the default name with "-C".
    /// </summary>
    [UgoProperty(DefValue = "")] public string CeilFireZoneLabel { get; set; }

    [Reflection.PropertyOrder(405)]
    [DynamicPropertyFilter(typeof(OpsRoomExtensionHasRaisedCeilAndEntireFireZoneStructure))]
    [Reflection.Property(Text = PlatformLocalizationDictionary.Name,
        Category = CaeProjectLocalizationDictionary.FireProtectionCeil)]
    public string CeilFireZoneLabelPrp
    {
        // For example, room "101" with no label gives "101-C".
        get => string.IsNullOrEmpty(CeilFireZoneLabel) ? DefaultFireZoneName + "-C" : CeilFireZoneLabel;
        set => CeilFireZoneLabel = value;
    }

    [UgoProperty]
    [Reflection.PropertyOrder(406)]
    [DynamicPropertyFilter(typeof(OpsRoomExtensionHasRaisedCeilAndEntireFireZoneStructure))]
    [Reflection.Property(Text = ObjectLibOpsLocalizationDictionary.FireSensorActivationAlgorithm,
        Category = CaeProjectLocalizationDictionary.FireProtectionCeil)]
    public OpsFpInstallAlgorithms CeilFireSensorAlgorithm { get; set; }

    /// <summary>
    /// Empty whenever HasRaisedCeil is false; otherwise one above-ceiling wrapper per contour
    /// rectangle.
    /// </summary>
    [Reflection.PropertyOrder(407)]
    [DynamicPropertyFilter(typeof(OpsRoomExtensionHasRaisedCeilAndCompoundFireZoneStructure))]
    [Reflection.Property(Text = ObjectLibOpsLocalizationDictionary.SizeByZoneRectCeiling,
        Category = CaeProjectLocalizationDictionary.FireProtectionCeil)]
    public List<OpsRoomFireZonePrpWrapper> CeilFireZones =>
        !HasRaisedCeil
            ? new()
            : Contour?.GetContourRects().Select(rect =>
                    new OpsRoomFireZonePrpWrapper(this, OpsFpsInstPlace.AboveCeiling, rect)).ToList() ??
              new List<OpsRoomFireZonePrpWrapper>();

    /// <summary>
    /// The serialized per-zone data; each entry is tied to a contour rectangle by RectZoneName.
    /// </summary>
    [UgoProperty(PrpType = PropertyType.Serializable, ItemType = typeof(OpsRoomFireZone))]
    public List<OpsRoomFireZone> CustomFireZones { get; private set; }

    /// <summary>
    /// Distinct zone names across the room, ceiling and floor wrappers, so a name shared by several
    /// rectangles is listed once.
    /// </summary>
    [NoteField(Text = ObjectLibOpsLocalizationDictionary.ZoneName)]
    public List<string> FireZoneRoomLabel => AllRoomFireZones.AsEnumerable().Select(z => z.FireZoneName).Distinct()
        .ToList();

    /// <summary>
    /// Builds a new list on each read, in the order room, ceiling, floor; the ceiling and floor
    /// parts are empty when that raised space is off.
    /// </summary>
    public IReadOnlyList<OpsRoomFireZonePrpWrapper> AllRoomFireZones
    {
        get
        {
            var list = new List<OpsRoomFireZonePrpWrapper>();
            list.AddRange(RoomFireZones);
            list.AddRange(CeilFireZones);
            list.AddRange(FloorFireZones);
            return list;
        }
    }

    /// <summary>
    /// Creates a new wrapper for the given rectangle and place instead of looking one up in the
    /// lists above.
    /// </summary>
    public OpsRoomFireZonePrpWrapper GetFireZone(RoomRectZone rectZone, OpsFpsInstPlace installPlace)
    {
        return new OpsRoomFireZonePrpWrapper(this, installPlace, rectZone);
    }

    [Reflection.PropertyOrder(405)]
    [UgoProperty]
    [Reflection.Property(
        Text = Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.HasFireNotification,
        Category = PlatformLocalizationDictionary.Common,
        Visible = false)]
    public bool HasFireNotification { get; set; }

    /// <summary>
    /// The parent object cast to RoomContour; null when there is no parent or it is of another
    /// type, which the null checks throughout this class rely on.
    /// </summary>
    [NoteField(Text = CaeProjectLocalizationDictionary.Contour)]
    public RoomContour Contour => ParentObject as RoomContour;

    /// <summary>
    /// The CAE extension of the same contour, or null when either the contour or that extension is
    /// missing.
    /// </summary>
    private CaeRoomExtension CaeRoomExtension => Contour?.GetExtension<CaeRoomExtension>();

    /// <summary>
    /// Delegates to the CAE room extension: reads fall back to M2 and writes are dropped when that
    /// extension is absent.
    /// </summary>
    [Reflection.PropertyOrder(408)]
    [UgoProperty]
    [Obsolete]
    [Reflection.Property(Text = CaeProjectLocalizationDictionary.RoomSound,
        Category = Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.Common,
        Visible = false)]
    [RoomExplField(Text = CaeProjectLocalizationDictionary.RoomSound)]
    public EnvRoomCategoryEnum EnvRoomCategory
    {
        get => CaeRoomExtension?.EnvRoomCategory ?? EnvRoomCategoryEnum.M2;
        set
        {
            if (CaeRoomExtension != null)
            {
                CaeRoomExtension.EnvRoomCategory = value;
            }
        }
    }

    /// <summary>
    /// A new empty markers object is returned on every read.
    /// </summary>
    public override MarkersItemObject MarkersItem => new MarkersItemObject();

    /// <summary>
    /// Throws when either name is null or empty. Renames every CustomFireZones entry bound to the
    /// old rectangle name so the stored data stays matched to the renamed rectangle, then saves,
    /// even if nothing matched.
    /// </summary>
    public void OnRectNameChanged(string oldName, string newName)
    {
        Guard.ThrowIf.Argument.IsNullOrEmpty(oldName);
        Guard.ThrowIf.Argument.IsNullOrEmpty(newName);

        foreach (var fireZone in CustomFireZones.Where(fz => fz.RectZoneName == oldName))
            fireZone.RectZoneName = newName;

        this.SaveMe();
    }
}
