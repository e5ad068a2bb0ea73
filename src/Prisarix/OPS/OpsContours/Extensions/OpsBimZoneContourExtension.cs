/*
 * Holds the OPS acoustic and fire-zone data attached to a BimZoneAreaContour, as declared by the
 * ObjectExtension attribute. Every numeric setter has two paths. While SerializationInProgress is
 * true it stores the incoming value unchecked. Otherwise it rejects negatives, and a change to the
 * notification method or to the background noise recomputes the default excess through
 * OpsNotificationRules. SoundLevel is built from background noise plus that excess and is also
 * returned as the required notifier level. Calculated minimum and maximum levels for each
 * frequency live in one shared store, reachable both through the range methods and through flat
 * properties for 500, 1000, 2000 and 4000 Hz.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using Prisarix.Acad;
using Prisarix.Acad.Module;
using Prisarix.Acad.UgoEditor;
using Prisarix.CAE.Contours;
using Prisarix.CAE.Localization;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.Data;
using Prisarix.Extensions;
using Prisarix.Kit.Reflection;
using Prisarix.OPS.Enums;
using Prisarix.OPS.GostTable;
using Prisarix.OPS.Localization;
using Prisarix.OPS.Module.FireProtectionZone;
using Prisarix.OPS.SoundService.Rules;
using Prisarix.Reflection;
using Prisarix.Studio;
using Prisarix.Studio.DocCore;
using Prisarix.ObjectLib.WireCommon.Db.Localization;

namespace Prisarix.OPS.OpsContours.Extensions
{
    [ObjectExtension(typeof(BimZoneAreaContour), ApplicationTypeEnum.OPS)]
    [UgoType(5075, Text = WireCommonLocalizationDictionary.SoundLevelZone, Version = Version)]
    public sealed class OpsBimZoneContourExtension : AcadData, IOpsSoundPressureLevelExtension, IOpsFireProtectionZoneExtension
    {
        /// <summary>
        /// Starts as VoiceAlarm, so a new extension has a method to pass to the rules even before
        /// anything sets this property.
        /// </summary>
        private FireAlarmNotificationMethod _fireAlarmNotificationMethod = FireAlarmNotificationMethod.VoiceAlarm;

        /// <summary>
        /// Read-only in the property grid and stored as a reference collection; it starts as an
        /// empty list rather than null.
        /// </summary>
        [PropertyOrder(500)]
        [Property(Text = CaeProjectLocalizationDictionary.FireProtectionZones, Category = CaeProjectLocalizationDictionary.FireProtectionZone, ItemType = typeof(FireProtectionZone), ReadOnly = true)]
        [UgoProperty(PrpType = PropertyType.RefCollection, ItemType = typeof(FireProtectionZone))]
        [Editor(typeof(UgoCollectionEditor), typeof(UITypeEditor))]
        public List<FireProtectionZone> FireZones { get; set; } = new List<FireProtectionZone>();

        /// <summary>
        /// Supplies the Version value of the UgoType attribute above; it has to be a const because
        /// attribute arguments must be compile-time constants.
        /// </summary>
        public const int Version = 5;

        public OpsBimZoneContourExtension(IAcadNet net)
            : base(net)
        {
        }

        [PropertyOrder(400)]
        [Property(Text = OpsCoreLocalizationDictionary.FireAlarmNotificationMethod, Category = WireCommonLocalizationDictionary.WireBoardParameters, ReadOnly = true)]
        [DynamicPropertyFilter(typeof(PropertyVisible.IsFireAlarmAndEvacuationSystem))]
        [UgoProperty]
        public FireAlarmNotificationMethod FireAlarmNotificationMethod
        {
            get => _fireAlarmNotificationMethod;
            // The loading path only stores the value. A recompute here would overwrite
            // ConstantSoundLevelOverheadStatic with a rules default, replacing the excess being
            // loaded in the same pass.
            set
            {
                if (SerializationInProgress)
                {
                    _fireAlarmNotificationMethod = value;
                    return;
                }
                
                _fireAlarmNotificationMethod = value;
                // Outside loading, any change of method replaces the excess with the rules
                // default, discarding a value the user typed earlier.
                UpdateDefaultSoundLevelExcess();
            }
        }

        /// <summary>
        /// Looks up the warning zone for this contour. When there is none, it passes a null method,
        /// so the rules choose the excess from NoiseLevel alone. The result goes through the
        /// ConstantSoundLevelOverheadStatic setter, so outside loading a negative result is dropped
        /// and the old excess stays.
        /// </summary>
        public void UpdateDefaultSoundLevelExcess()
        {
            var warningZone = this.FindWarningZone();
            FireAlarmNotificationMethod? fireAlarmNotificationMethod = warningZone == null
                ? null
                : FireAlarmNotificationMethod;

            // Runs after the field update in both callers, so the rules see the new method or
            // noise level rather than the previous one.
            ConstantSoundLevelOverheadStatic = OpsNotificationRules.GetDefaultSoundLevelExcessDba(fireAlarmNotificationMethod, NoiseLevel);
        }

        private double _noiseLevel;

        [PropertyOrder(401)]
        [Property(Text = WireCommonLocalizationDictionary.BackgroundSoundLevel_dBA, Category = WireCommonLocalizationDictionary.WireBoardParameters,
            EditorType = typeof(NoiseLevelEditor))]
        [RoomExplField(Text = WireCommonLocalizationDictionary.BackgroundSoundLevel_dBA)]
        [UgoProperty]
        public double NoiseLevel
        {
            get => _noiseLevel;
            set
            {
                // During loading the value is stored as is, with no check for negatives and no
                // recompute of the excess.
                if (SerializationInProgress) {
                    _noiseLevel = value;
                }
                else
                {
                    // A value the Less extension judges below zero is ignored silently, so the old
                    // noise level and excess stay unchanged.
                    if (value.Less(0.0)) return;

                    _noiseLevel = value;

                    // A new background level produces a new default excess. For example,
                    // NoiseLevel 60 gives whatever excess the rules return for 60 dBA and the
                    // current method.
                    UpdateDefaultSoundLevelExcess();
                }
            }
        }

        /// <summary>
        /// The initial 15.0 matches the DefValue declared on the UgoProperty attribute below.
        /// </summary>
        private double _constantSoundLevelOverheadStatic = 15.0;

        [PropertyOrder(402)]
        [Property(Text = OpsCoreLocalizationDictionary.SoundPressureLevelExcess_deltaSPL_dBA, Category = WireCommonLocalizationDictionary.WireBoardParameters)]
        [UgoProperty(DefValue = 15.0d)]
        public double ConstantSoundLevelOverheadStatic
        {
            get => _constantSoundLevelOverheadStatic;
            set
            {
                if (SerializationInProgress)
                {
                    _constantSoundLevelOverheadStatic = value;
                }
                else
                {
                    // Zero is accepted; a negative value is ignored without error, outside loading
                    // only.
                    if (value.GreaterOrEqual(0.0))
                        _constantSoundLevelOverheadStatic = value;
                }
            }
        }

        /// <summary>
        /// Computed on each read and never stored: it has no setter and no UgoProperty attribute.
        /// With NoiseLevel 60 and an excess of 15, it reads 75.
        /// </summary>
        [PropertyOrder(403)]
        [NoteField(Text = WireCommonLocalizationDictionary.SoundLevel_dBA)]
        [Property(Text = WireCommonLocalizationDictionary.SoundLevel_dBA, Category = WireCommonLocalizationDictionary.WireBoardParameters, ReadOnly = true)]
        [RoomExplField(Text = WireCommonLocalizationDictionary.EquivalentNoiseLevel_dBA)]
        public double SoundLevel => NoiseLevel + ConstantSoundLevelOverheadStatic;

        /// <summary>
        /// The initial 65.0 matches the DefValue of 65.0 on the attribute.
        /// </summary>
        private double _minimumSoundPressureLevel = 65.0;

        [PropertyOrder(404)]
        [Property(Text = OpsCoreLocalizationDictionary.MinimumSoundPressureLevel_SPLmin_dBA, Category = WireCommonLocalizationDictionary.WireBoardParameters)]
        [DynamicPropertyFilter(typeof(PropertyVisible.IsSoundFireAlarmNotificationMethod))]
        [UgoProperty(DefValue = 65.0d)]
        public double MinimumSoundPressureLevel {
            get => _minimumSoundPressureLevel;
            set
            {
                if (SerializationInProgress) {
                    _minimumSoundPressureLevel = value;
                }
                else
                {
                    // Each bound is checked only against zero, independently of
                    // MaximumSoundPressureLevel.
                    if (value.GreaterOrEqual(0.0))
                        _minimumSoundPressureLevel = value;
                }
            }
        }

        /// <summary>
        /// The initial 110.0 matches the DefValue of 110.0 on the attribute.
        /// </summary>
        private double _maximumSoundPressureLevel = 110.0;

        [PropertyOrder(405)]
        [Property(Text = OpsCoreLocalizationDictionary.MaximumSoundPressureLevel_SPLmax_DBA, Category = WireCommonLocalizationDictionary.WireBoardParameters)]
        [DynamicPropertyFilter(typeof(PropertyVisible.IsSoundFireAlarmNotificationMethod))]
        [UgoProperty(DefValue = 110.0d)]
        public double MaximumSoundPressureLevel {
            get => _maximumSoundPressureLevel;
            set
            {
                if (SerializationInProgress) {
                    _maximumSoundPressureLevel = value;
                }
                else
                {
                    // As with the minimum, only negatives are rejected, and only outside loading.
                    if (value.GreaterOrEqual(0.0))
                        _maximumSoundPressureLevel = value;
                }
            }
        }

        /// <summary>
        /// One readonly store shared by the range methods and all eight flat properties, so a write
        /// through either route shows up in the other.
        /// </summary>
        private readonly OpsCalculatedSoundPressureLevels _calculatedLevels = new OpsCalculatedSoundPressureLevels();

        /// <summary>
        /// Returns whatever range the store holds for the given frequency; this class adds no
        /// defaults or checks of its own.
        /// </summary>
        public SoundPressureLevelRange GetCalculatedRange(SoundFrequency frequency) => _calculatedLevels.Get(frequency);

        /// <summary>
        /// Replaces both bounds for a frequency at once, while the flat properties below each
        /// change one bound.
        /// </summary>
        public void SetCalculatedRange(SoundFrequency frequency, SoundPressureLevelRange range) => _calculatedLevels.Set(frequency, range);

        /// <summary>
        /// Shown only when the IsPerFrequencyCheckRequired filter allows it; the setter changes
        /// just the 500 Hz minimum in the shared store.
        /// </summary>
        [PropertyOrder(406)]
        [UgoProperty]
        [Property(Text = OpsCoreLocalizationDictionary.CalculatedMinimumSoundPressureLevel500Hz_SPLminP_dBA, Category = WireCommonLocalizationDictionary.WireBoardParameters, ReadOnly = true)]
        [DynamicPropertyFilter(typeof(PropertyVisible.IsPerFrequencyCheckRequired))]
        [PropertyMask(typeof(RoundToSecondDecimalPlacesDoubleFormatter))]
        public double CalculatedMinimumSoundPressureLevel500Hz
        {
            get => _calculatedLevels.Get(SoundFrequency._500Hz).Minimum;
            set => _calculatedLevels.SetMinimum(SoundFrequency._500Hz, value);
        }

        /// <summary>
        /// Same store as the range methods; this setter changes only the 500 Hz maximum.
        /// </summary>
        [PropertyOrder(407)]
        [UgoProperty]
        [Property(Text = OpsCoreLocalizationDictionary.CalculatedMaximumSoundPressureLevel500Hz_SPLmaxP_dBA, Category = WireCommonLocalizationDictionary.WireBoardParameters, ReadOnly = true)]
        [DynamicPropertyFilter(typeof(PropertyVisible.IsPerFrequencyCheckRequired))]
        [PropertyMask(typeof(RoundToSecondDecimalPlacesDoubleFormatter))]
        public double CalculatedMaximumSoundPressureLevel500Hz
        {
            get => _calculatedLevels.Get(SoundFrequency._500Hz).Maximum;
            set => _calculatedLevels.SetMaximum(SoundFrequency._500Hz, value);
        }

        /// <summary>
        /// The unsuffixed pair maps to 1000 Hz and has no DynamicPropertyFilter, unlike the other
        /// frequencies.
        /// </summary>
        [PropertyOrder(408)]
        [UgoProperty]
        [Property(Text = OpsCoreLocalizationDictionary.CalculatedMinimumSoundPressureLevel_SPLminP_dBA, Category = WireCommonLocalizationDictionary.WireBoardParameters, ReadOnly = true)]
        [PropertyMask(typeof(RoundToSecondDecimalPlacesDoubleFormatter))]
        public double CalculatedMinimumSoundPressureLevel
        {
            get => _calculatedLevels.Get(SoundFrequency._1000Hz).Minimum;
            set => _calculatedLevels.SetMinimum(SoundFrequency._1000Hz, value);
        }

        /// <summary>
        /// Reads and writes only the 1000 Hz maximum.
        /// </summary>
        [PropertyOrder(409)]
        [UgoProperty]
        [Property(Text = OpsCoreLocalizationDictionary.CalculatedMaximumSoundPressureLevel_SPLmaxP_dBA, Category = WireCommonLocalizationDictionary.WireBoardParameters, ReadOnly = true)]
        [PropertyMask(typeof(RoundToSecondDecimalPlacesDoubleFormatter))]
        public double CalculatedMaximumSoundPressureLevel
        {
            get => _calculatedLevels.Get(SoundFrequency._1000Hz).Maximum;
            set => _calculatedLevels.SetMaximum(SoundFrequency._1000Hz, value);
        }

        /// <summary>
        /// Maps to the 2000 Hz minimum, under the same per-frequency filter as 500 Hz.
        /// </summary>
        [PropertyOrder(410)]
        [UgoProperty]
        [Property(Text = OpsCoreLocalizationDictionary.CalculatedMinimumSoundPressureLevel2000Hz_SPLminP_dBA, Category = WireCommonLocalizationDictionary.WireBoardParameters, ReadOnly = true)]
        [DynamicPropertyFilter(typeof(PropertyVisible.IsPerFrequencyCheckRequired))]
        [PropertyMask(typeof(RoundToSecondDecimalPlacesDoubleFormatter))]
        public double CalculatedMinimumSoundPressureLevel2000Hz
        {
            get => _calculatedLevels.Get(SoundFrequency._2000Hz).Minimum;
            set => _calculatedLevels.SetMinimum(SoundFrequency._2000Hz, value);
        }

        /// <summary>
        /// Changes only the 2000 Hz maximum in the shared store.
        /// </summary>
        [PropertyOrder(411)]
        [UgoProperty]
        [Property(Text = OpsCoreLocalizationDictionary.CalculatedMaximumSoundPressureLevel2000Hz_SPLmaxP_dBA, Category = WireCommonLocalizationDictionary.WireBoardParameters, ReadOnly = true)]
        [DynamicPropertyFilter(typeof(PropertyVisible.IsPerFrequencyCheckRequired))]
        [PropertyMask(typeof(RoundToSecondDecimalPlacesDoubleFormatter))]
        public double CalculatedMaximumSoundPressureLevel2000Hz
        {
            get => _calculatedLevels.Get(SoundFrequency._2000Hz).Maximum;
            set => _calculatedLevels.SetMaximum(SoundFrequency._2000Hz, value);
        }

        /// <summary>
        /// Maps to the 4000 Hz minimum and is shown only when the per-frequency check is required.
        /// </summary>
        [PropertyOrder(412)]
        [UgoProperty]
        [Property(Text = OpsCoreLocalizationDictionary.CalculatedMinimumSoundPressureLevel4000Hz_SPLminP_dBA, Category = WireCommonLocalizationDictionary.WireBoardParameters, ReadOnly = true)]
        [DynamicPropertyFilter(typeof(PropertyVisible.IsPerFrequencyCheckRequired))]
        [PropertyMask(typeof(RoundToSecondDecimalPlacesDoubleFormatter))]
        public double CalculatedMinimumSoundPressureLevel4000Hz
        {
            get => _calculatedLevels.Get(SoundFrequency._4000Hz).Minimum;
            set => _calculatedLevels.SetMinimum(SoundFrequency._4000Hz, value);
        }

        /// <summary>
        /// Changes only the 4000 Hz maximum.
        /// </summary>
        [PropertyOrder(413)]
        [UgoProperty]
        [Property(Text = OpsCoreLocalizationDictionary.CalculatedMaximumSoundPressureLevel4000Hz_SPLmaxP_dBA, Category = WireCommonLocalizationDictionary.WireBoardParameters, ReadOnly = true)]
        [DynamicPropertyFilter(typeof(PropertyVisible.IsPerFrequencyCheckRequired))]
        [PropertyMask(typeof(RoundToSecondDecimalPlacesDoubleFormatter))]
        public double CalculatedMaximumSoundPressureLevel4000Hz
        {
            get => _calculatedLevels.Get(SoundFrequency._4000Hz).Maximum;
            set => _calculatedLevels.SetMaximum(SoundFrequency._4000Hz, value);
        }

        /// <summary>
        /// Height in millimetres; the initial 1500.0 matches the DefValue on the attribute.
        /// </summary>
        private double _soundPressureLevelMeasurementHeightMm = 1500.0;

        [PropertyOrder(414)]
        [UgoProperty(DefValue = 1500.0d)]
        [Property(Text = OpsCoreLocalizationDictionary.SoundPressureLevelMeasurementHeight_Mm, Category = WireCommonLocalizationDictionary.WireBoardParameters)]
        [RoomExplField(Text = OpsCoreLocalizationDictionary.SoundPressureLevelMeasurementHeight_Mm)]
        public double SoundPressureLevelMeasurementHeightMm
        {
            get => _soundPressureLevelMeasurementHeightMm;
            set
            {
                if (SerializationInProgress) {
                    _soundPressureLevelMeasurementHeightMm = value;
                }
                else {
                    // Zero is allowed and negatives are ignored, outside loading only.
                    if (value.GreaterOrEqual(0.0))
                        _soundPressureLevelMeasurementHeightMm = value;
                }
            }
        }

        /// <summary>
        /// An explicit interface member: callers that hold the object as
        /// IOpsAcousticContourExtension get SoundLevel, which is background noise plus excess.
        /// </summary>
        double IOpsAcousticContourExtension.RequiredNotifierSoundLevel => SoundLevel;
    }
}
