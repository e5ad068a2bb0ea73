/*
 * Holds one room's or lighting area's lighting-calculation inputs and results, tied to an area
 * object in LpmData that may only be an ElRoomExtension or a LightingAreaContour. Several
 * properties read from and write to the room extension when there is one, and fall back to local
 * fields or fixed defaults when there is not. Range-checked setters ignore bad values instead of
 * throwing, so the previous value stays. Normal and emergency illuminance results are stored raw,
 * then exposed as values rounded to two decimals and as ratios built by the shared Ratio helper.
 * The lighting table type is static and set once through SetLightingType for every instance.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.Extensions;
using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.ObjectLib.ESN.ElContours;
using Prisarix.ObjectLib.ESN.Enums;
using Prisarix.ObjectLib.ESN.LumRoomData.PropertyVisible;
using Prisarix.ObjectLib.WireCommon.BuildingModel.Environment;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Forms;

namespace Prisarix.ObjectLib.ESN.LumRoomData {
    /// <summary>
    /// The type attribute takes its Version from the constant below, so a change to Version changes
    /// what this attribute declares.
    /// </summary>
    [UgoType(2046, Text = "ScsLumRoomData", Version = ScsLumRoomData.Version)]
    [PropertyGridMenuProvider(typeof(ScsLumRoomDataMenu))]
    [CategoryOrders(
        WireCommonLocalizationDictionary.Category, 1,
        WireCommonLocalizationDictionary.Norms, 2,
        WireCommonLocalizationDictionary.CalculatedData, 3,
        WireCommonLocalizationDictionary.Luminnance2, 4,
        WireCommonLocalizationDictionary.Luminnance3, 5
    )]
    public sealed class ScsLumRoomData : IScsLumRoomData, BrineRiaRoomContourProvider, ILpmCalcData {
        public const int Version = 16;

        /// <summary>
        /// Default reflection coefficient, kept within [0, 1] by the RoSurface setter.
        /// </summary>
        double _roSurface = 0.3;
        /// <summary>
        /// Default ceiling reflection coefficient, kept within [0, 1] by the RoCeiling setter.
        /// </summary>
        double _roCeiling = 0.7;
        /// <summary>
        /// Default safety factor; the SafeCoefK setter only replaces it with a strictly positive
        /// value.
        /// </summary>
        double _safeCoefK = 1.3;
        double _minLuminanceOfLightPointer = 10;
        /// <summary>
        /// A negative value means "not set": LightingMountHeightMm then falls back to the room's
        /// height when it can.
        /// </summary>
        double _lightingMountHeight = -1000;
        /// <summary>
        /// Used by ReqLuxPm only while LpmData is not an ElRoomExtension.
        /// </summary>
        double _reqLuxPm = 100;
        /// <summary>
        /// Stays null until LpmData is assigned, so every property that depends on the room
        /// extension returns its fallback until then.
        /// </summary>
        private ILpmArea _lpmData;
        /// <summary>
        /// Static, so one value is shared by all instances; it stays null until SetLightingType is
        /// called.
        /// </summary>
        static Type _lightingTableType;

        /// <summary>
        /// CalcMode is the only value set here; all other defaults come from field and property
        /// initializers.
        /// </summary>
        public ScsLumRoomData() {
            CalcMode = ElLumLtCalcMode.BY_LIGHTING;
        }

        [UgoProperty]
        public bool KiCalcComplete { get; set; }

        [UgoProperty]
        public bool PmCalcComplete { get; set; }

        [LightingCopy]
        [UgoProperty]
        public LightingCountType LightingCountType { get; set; }

        [LightingCopySetValue(CalculationType.ByActLux)]
        [UgoProperty]
        public CalculationType CalculationType { get; set; }

        /// <summary>
        /// The setter accepts only the two supported area kinds and throws ArgumentException for
        /// anything else.
        /// </summary>
        internal ILpmArea LpmData {
            get => _lpmData;
            set {
                // A null value fails both `is` tests, so assigning null throws as well.
                if(!(value is ElRoomExtension || value is LightingAreaContour))
                    throw new ArgumentException("value");
                _lpmData = value; 
            }
        }

        [Property(Visible = false)]
        public bool IsRoomContour => LpmData is ElRoomExtension;

        [LightingCopy]
        [PropertyOrder(110)]
        [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.IsRoomContour))]
        [Property(Text = ElsLocalizationDictionary.LightLook, Category = WireCommonLocalizationDictionary.Category)]
        [TypeConverter(typeof(EnvironmentLightLookCategoryConverter))]
        [RoomExplField(Text = ElsLocalizationDictionary.LightLook)]
        public string LightLook {
            // Returns the NOT category string when there is no room extension, and also when the
            // extension's own category is null.
            get => (LpmData as ElRoomExtension)?.EnvironmentLightLookCategory
                   ?? EnumManager.GetStringValue(EnvLightLookCategoryEnum.NOT);
            set {
                // Without a room extension the assigned value is dropped and nothing is stored
                // locally.
                if(LpmData is ElRoomExtension roomExtension)
                    roomExtension.EnvironmentLightLookCategory = value;
            }
        }

        [LightingCopy]
        [PropertyOrder(130)]
        [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.IsRoomContour))]
        [Property(Text = ElsLocalizationDictionary.LightingLevel, Category = WireCommonLocalizationDictionary.Category)]
        [RoomExplField(Text = ElsLocalizationDictionary.LightingLevel)]
        [TypeConverter(typeof(LumScalesProvider))]
        public double LumLl {
            // Reads the same room value as ReqLux; 0 when LpmData is not an ElRoomExtension, and
            // writes are dropped in that case.
            get => (LpmData as ElRoomExtension)?.EnvLumLl ?? 0;
            set {
                if(LpmData is ElRoomExtension roomExtension)
                    roomExtension.EnvLumLl = value;
            }
        }

        [UgoProperty]
        [LightingCopy]
        [PropertyOrder(230)]
        [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.IsRoomContour))]
        [Property(Text = WireCommonLocalizationDictionary.Promotion, Category = WireCommonLocalizationDictionary.Norms, Description = WireCommonLocalizationDictionary.PromotionDescription)]
        [RoomExplField(Text = WireCommonLocalizationDictionary.RoSurface)]
        public double RoSurface {
            get => _roSurface;
            set {
                // Values outside [0, 1] are ignored: setting 1.2 leaves the previous value, 0.3 by
                // default. NaN fails both comparisons and is ignored too.
                if(value >= 0 && value <= 1)
                    _roSurface = value;
            }
        }

        [UgoProperty]
        [LightingCopy]
        [PropertyOrder(210)]
        [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.IsRoomContour))]
        [Property(Text = WireCommonLocalizationDictionary.PromotionRoof, Category = WireCommonLocalizationDictionary.Norms, Description = WireCommonLocalizationDictionary.PromotionDescription)]
        [RoomExplField(Text = WireCommonLocalizationDictionary.RoCeiling)]
        public double RoCeiling {
            get => _roCeiling;
            set {
                // Uses the same [0, 1] rule as RoSurface; out-of-range values leave the stored
                // value unchanged.
                if(value >= 0 && value <= 1)
                    _roCeiling = value;
            }
        }

        [UgoProperty]
        [LightingCopy]
        [Property(Text = WireCommonLocalizationDictionary.SafetyFactor, Category = WireCommonLocalizationDictionary.Norms, Description = WireCommonLocalizationDictionary.SafetyFactorDescription)]
        [RoomExplField(Text = WireCommonLocalizationDictionary.SafeCoefK)]
        public double SafeCoefK {
            get => _safeCoefK;
            set {
                // Zero and negative values are ignored, so the factor stays above zero.
                if(value > 0)
                    _safeCoefK = value;
            }
        }

        [UgoProperty]
        [LightingCopy]
        [PropertyOrder(220)]
        [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.IsRoomContour))]
        [Property(Text = WireCommonLocalizationDictionary.PromotionWalls, Category = WireCommonLocalizationDictionary.Norms, Description = WireCommonLocalizationDictionary.PromotionDescription)]
        [RoomExplField(Text = WireCommonLocalizationDictionary.RoWalls)]
        public double RoWalls { get; set; } = 0.5;

        [UgoProperty]
        public int TypeOfSourceId { get; set; } = -1;

        [LightingCopy]
        [PropertyOrder(160)]
        [Property(Text = ElsLocalizationDictionary.WorkingHeight, Category = WireCommonLocalizationDictionary.Category)]
        [RoomExplField(Text = WireCommonLocalizationDictionary.WorkSurfaceHeight)]
        public double WorkSurfaceHeightMm { get; set; } = 800;

        [UgoProperty]
        [LightingCopy]
        [PropertyOrder(170)]
        [Property(Text = ElsLocalizationDictionary.MinLumLightsDischargePrsb, Category = WireCommonLocalizationDictionary.Category)]
        public double MinLuminanceOfLightPointer {
            get => _minLuminanceOfLightPointer;
            set {
                // Negative values are ignored; zero is accepted.
                if(value >= 0)
                    _minLuminanceOfLightPointer = value;
            }
        }

        [UgoProperty]
        public int LightingCount { get; set; } = 3;

        [UgoProperty]
        [RoomExplField(Text = WireCommonLocalizationDictionary.Eta)]
        public string Eta { get; set; } = string.Empty;

        [UgoProperty]
        [RoomExplField(Text = WireCommonLocalizationDictionary.Ki)]
        public string Ki { get; set; } = string.Empty;

        [UgoProperty]
        [System.Obsolete]
        public double WorkSurfaceHeight {
            // Converts millimetres to metres: the default 800 reads as 0.8.
            get => WorkSurfaceHeightMm / 1000;
            // Writing 0.8 stores 800 in WorkSurfaceHeightMm.
            set => WorkSurfaceHeightMm = (value*1000);
        }
        [UgoProperty]
        [System.Obsolete]
        public double LightingMountHeight {
            // Goes through LightingMountHeightMm, so it inherits the room-height fallback. Writing
            // -1 stores -1000, which brings the fallback back.
            get => LightingMountHeightMm / 1000;
            set => LightingMountHeightMm = (value * 1000);
        }

        [LightingCopy]
        [PropertyOrder(310)]
        [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.IsRoomContour))]
        [Property(Text = WireCommonLocalizationDictionary.CalcHeight, Category = WireCommonLocalizationDictionary.CalculatedData)]
        public double LightingMountHeightMm {
            get {
                // A negative stored value on a room extension with a non-null Contour gives the
                // contour's RoomHeightMm. For a LightingAreaContour, or a room without a contour,
                // the negative value itself is returned. A stored 0 is not negative, so 0 is
                // returned as is.
                if(_lightingMountHeight < 0 && LpmData is ElRoomExtension { Contour: { } } roomExtension)
                    return roomExtension.Contour.RoomHeightMm;
                return _lightingMountHeight;
            }
            set => _lightingMountHeight = value;
        }

        [UgoProperty]
        [LightingCopy]
        [PropertyOrder(320)]
        [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.IsRoomContour))]
        [Property(Text = WireCommonLocalizationDictionary.CalculationMethod, Category = WireCommonLocalizationDictionary.CalculatedData)]
        public ElLumLtCalcMode CalcMode { get; set; }

        [UgoProperty]
        [PropertyOrder(330)]
        [LightingCopy]
        [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.IsRoomContour))]
        [Property(Text = WireCommonLocalizationDictionary.LightingDbId, Category = WireCommonLocalizationDictionary.CalculatedData,
        EditorType = typeof(Data.UI.DbIdEditorModal))]
        [TypeConverter(typeof(Data.UI.DbIdConverterWithSelector<ScsRoomDataLightingDbIdSelector>))]
        public int LightingDbId { get; set; }

        /// <summary>
        /// Reads the shared static field, so every instance reports the same type, and null before
        /// SetLightingType runs.
        /// </summary>
        public Type LightingDbIdType => _lightingTableType;

        /// <summary>
        /// Replaces the type for all instances at once, including ones already created.
        /// </summary>
        public static void SetLightingType(Type ltType) => _lightingTableType = ltType;

        [UgoProperty]
        [PropertyOrder(350)]
        [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.IsRoomContour))]
        [Property(Text = WireCommonLocalizationDictionary.CountOfCalc, Category = WireCommonLocalizationDictionary.CalculatedData, ReadOnly = true)]
        public int CalcLightingsCount { get; set; }

        [LightingCopy]
        [UgoProperty]
        [PropertyOrder(340)]
        [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.IsRoomContour))]
        [Property(Text = WireCommonLocalizationDictionary.StepCeilingTiles, Category = WireCommonLocalizationDictionary.CalculatedData)]
        public int StepOfCeilingTiles { get; set; }

        [UgoProperty]
        [PropertyOrder(360)]
        [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.IsRoomContour))]
        [Property(Text = WireCommonLocalizationDictionary.Placed, Category = WireCommonLocalizationDictionary.CalculatedData, ReadOnly = true)]
        public int MountedLightingsCount { get; set; }

        [PropertyOrder(370)]
        [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.IsRoomContour))]
        [Property(Text = ElsLocalizationDictionary.LightingLevel, Category = WireCommonLocalizationDictionary.CalculatedData)]
        [RoomExplField(Text = WireCommonLocalizationDictionary.RequiredLightness)]
        public double ReqLux => (LpmData as ElRoomExtension)?.EnvLumLl ?? 0;

        [UgoProperty]
        [PropertyOrder(380)]
        [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.IsRoomContour))]
        [Property(Text = WireCommonLocalizationDictionary.LightingLevCalc, Category = WireCommonLocalizationDictionary.CalculatedData, ReadOnly = true)]
        [RoomExplField(Text = WireCommonLocalizationDictionary.CalcLevel)]
        public double CalcLux { get; set; }

        [UgoProperty]
        [PropertyOrder(381)]
        [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.IsRoomContour))]
        [Property(Text = WireCommonLocalizationDictionary.PowerConsumption, Category = WireCommonLocalizationDictionary.CalculatedData, ReadOnly = true)]
        [RoomExplField(Text = WireCommonLocalizationDictionary.PowerConsumption)]
        public double SpecificInstalledPower { get; set; }

        [UgoProperty]
        [PropertyOrder(430)]
        [Property(Text = WireCommonLocalizationDictionary.Lightnings, Category = WireCommonLocalizationDictionary.Luminnance2, ReadOnly = true)]
        public string Lightnings { get; set; }

        [UgoProperty]
        [PropertyOrder(530)]
        [Property(Text = WireCommonLocalizationDictionary.Lightnings, Category = WireCommonLocalizationDictionary.Luminnance3, ReadOnly = true)]
        public string EmergencyLightings { get; set; }

        [UgoProperty]
        [LightingCopy]
        [PropertyOrder(410)]
        [Property(Text = WireCommonLocalizationDictionary.QuantityOfDotPm, Category = WireCommonLocalizationDictionary.Luminnance2)]
        public int LpmDotFieldMaxPnts { get; set; } = 1000;

        [LightingCopy]
        [PropertyOrder(410)]
        [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.IsRoomContour))]
        [Property(Text = WireCommonLocalizationDictionary.CalculatePmReflections, Category = WireCommonLocalizationDictionary.Luminnance2)]
        public bool LpmCalculateReflectionsPrp {
            // Reports false for any non-room area even if the stored flag is true.
            get => IsRoomContour && LpmCalculateReflections;
            // Writes the stored flag whatever the area kind, so a value set now shows again once
            // LpmData becomes a room extension.
            set => LpmCalculateReflections = value;
        }

        [UgoProperty]
        public bool LpmInterpolate {get;set;}

        /// <summary>
        /// The stored flag behind LpmCalculateReflectionsPrp; it starts as true.
        /// </summary>
        [UgoProperty]
        public bool LpmCalculateReflections { get; set; } = true;

        [UgoProperty]
        public double LpmFillTransparency { get; set; } = 65.0;

        [UgoProperty]
        public IsolineDrawMode LpmIsolineDrawMode { get; set; }

        [UgoProperty]
        [PropertyOrder(435)]
        [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.IsNotRoomContour))]
        [Property(Text = ElsLocalizationDictionary.LightingLevel, Category = WireCommonLocalizationDictionary.Luminnance2)]
        [RoomExplField(Text = WireCommonLocalizationDictionary.PmLightingLevel)]
        public double ReqLuxPm {
            // For a room extension this returns RoomReqLuxPm, then ReqLux, then the room's
            // EnvLumLl, and ignores _reqLuxPm. Otherwise, including when LpmData is null, it
            // returns the stored field, 100 by default.
            get => LpmData is ElRoomExtension ? RoomReqLuxPm : _reqLuxPm;
            // Always stores locally, even for a room extension, where the stored value is not read
            // back.
            set => _reqLuxPm = value;
        }

        [PropertyOrder(435)]
        [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.IsRoomContour))]
        [Property(Text = ElsLocalizationDictionary.LightingLevel, Category = WireCommonLocalizationDictionary.Luminnance2)]
        [RoomExplField(Text = WireCommonLocalizationDictionary.PmLightingLevel)]
        public double RoomReqLuxPm => ReqLux;

        /// <summary>
        /// Raw value; the grid shows EMaxProp, which rounds it.
        /// </summary>
        [UgoProperty]
        public double LpmEMax { get; set; }

        [PropertyOrder(440)]
        [Property(Text = WireCommonLocalizationDictionary.EMax, ReadOnly = true, Category = WireCommonLocalizationDictionary.Luminnance2)]
        [RoomExplField(Text = WireCommonLocalizationDictionary.LpmEMax)]
        public double EMaxProp => Math.Round(LpmEMax, 2);

        [UgoProperty]
        public double LpmEMin { get; set; }

        [PropertyOrder(450)]
        [Property(Text = WireCommonLocalizationDictionary.EMin, ReadOnly = true, Category = WireCommonLocalizationDictionary.Luminnance2)]
        [RoomExplField(Text = WireCommonLocalizationDictionary.LpmEMin)]
        public double EMinProp => Math.Round(LpmEMin, 2);

        [UgoProperty]
        public double LpmEAverage { get; set; }

        [PropertyOrder(460)]
        [Property(Text = WireCommonLocalizationDictionary.EAverage, ReadOnly = true, Category = WireCommonLocalizationDictionary.Luminnance2)]
        [RoomExplField(Text = WireCommonLocalizationDictionary.LpmEAverage)]
        public double EAverageProp => Math.Round(LpmEAverage, 2);

        [PropertyOrder(470)]
        [Property(Text = WireCommonLocalizationDictionary.EAverageToEMin, ReadOnly = true, Category = WireCommonLocalizationDictionary.Luminnance2)]
        [RoomExplField(Text = WireCommonLocalizationDictionary.LpmEAverageToEMin)]
        public double EavgToEminProp => Ratio(LpmEAverage, LpmEMin);

        /// <summary>
        /// The three emergency values below are stored raw, like the normal ones, and shown through
        /// the rounded properties further down.
        /// </summary>
        [UgoProperty]
        public double LpmEMaxEmergency { get; set; }

        [UgoProperty]
        public double LpmEMinEmergency { get; set; }

        [UgoProperty]
        public double LpmEAverageEmergency { get; set; }

        [UgoProperty]
        [PropertyOrder(431)]
        [Property(Text = WireCommonLocalizationDictionary.QuantityOfLamp, ReadOnly = true, Category = WireCommonLocalizationDictionary.Luminnance2)]
        [RoomExplField(Text = WireCommonLocalizationDictionary.LpmLightingsCount)]
        public int LpmLightingsCount { get; set; }

        [UgoProperty]
        [PropertyOrder(531)]
        [Property(Text = WireCommonLocalizationDictionary.QuantityOfLamp, ReadOnly = true, Category = WireCommonLocalizationDictionary.Luminnance3)]
        [RoomExplField(Text = WireCommonLocalizationDictionary.LpmLightingsCountEmergency)]
        public int LpmLightingsCountEmergency { get; set; }

        [PropertyOrder(480)]
        [Property(Text = WireCommonLocalizationDictionary.EMinToEAverage, ReadOnly = true, Category = WireCommonLocalizationDictionary.Luminnance2)]
        [RoomExplField(Text = WireCommonLocalizationDictionary.LpmEMinToEAverage)]
        public double EminToEavgProp => Ratio(LpmEMin, LpmEAverage);

        [PropertyOrder(490)]
        [Property(Text = WireCommonLocalizationDictionary.EMinToEMax, ReadOnly = true, Category = WireCommonLocalizationDictionary.Luminnance2)]
        [RoomExplField(Text = WireCommonLocalizationDictionary.LpmEMinToEMax)]
        public double EminToEmaxProp => Ratio(LpmEMin, LpmEMax);

        [PropertyOrder(540)]
        [Property(Text = WireCommonLocalizationDictionary.EMax, ReadOnly = true, Category = WireCommonLocalizationDictionary.Luminnance3)]
        [RoomExplField(Text = WireCommonLocalizationDictionary.LpmEMaxEmergency)]
        public double EMaxEmergencyProp {
            get {
                // Emergency counterpart of EMaxProp, with the same two-digit rounding.
                return Math.Round(LpmEMaxEmergency, 2);
            }
        }

        [PropertyOrder(550)]
        [Property(Text = WireCommonLocalizationDictionary.EMin, ReadOnly = true, Category = WireCommonLocalizationDictionary.Luminnance3)]
        [RoomExplField(Text = WireCommonLocalizationDictionary.LpmEMinEmergency)]
        public double EMinEmergencyProp {
            get {
                // Emergency counterpart of EMinProp.
                return Math.Round(LpmEMinEmergency, 2);
            }
        }

        [PropertyOrder(560)]
        [Property(Text = WireCommonLocalizationDictionary.EAverage, ReadOnly = true, Category = WireCommonLocalizationDictionary.Luminnance3)]
        [RoomExplField(Text = WireCommonLocalizationDictionary.LpmEAverageEmergency)]
        public double EAverageEmergencyProp {
            get {
                // Emergency counterpart of EAverageProp.
                return Math.Round(LpmEAverageEmergency, 2);
            }
        }

        [PropertyOrder(570)]
        [Property(Text = WireCommonLocalizationDictionary.EAverageToEMin, ReadOnly = true, Category = WireCommonLocalizationDictionary.Luminnance3)]
        [RoomExplField(Text = WireCommonLocalizationDictionary.LpmEAverageToEMinEmergency)]
        public double EavgToEminEmergencyProp {
            get {
                // Emergency average over emergency minimum; 0 when the minimum is zero.
                return Ratio(LpmEAverageEmergency, LpmEMinEmergency);
            }
        }

        [PropertyOrder(580)]
        [Property(Text = WireCommonLocalizationDictionary.EMinToEAverage, ReadOnly = true, Category = WireCommonLocalizationDictionary.Luminnance3)]
        [RoomExplField(Text = WireCommonLocalizationDictionary.LpmEMinToEAverageEmergency)]
        public double EminToEavgEmergencyProp => Ratio(LpmEMinEmergency, LpmEAverageEmergency);

        [PropertyOrder(590)]
        [Property(Text = WireCommonLocalizationDictionary.EMinToEMax, ReadOnly = true, Category = WireCommonLocalizationDictionary.Luminnance3)]
        [RoomExplField(Text = WireCommonLocalizationDictionary.LpmEMinToEMaxEmergency)]
        public double EminToEmaxEmergencyProp
        {
            get
            {
                // Emergency minimum over emergency maximum; 0 when the maximum is zero.
                return Ratio(LpmEMinEmergency, LpmEMaxEmergency);
            }
        }

        /// <summary>
        /// Shared by all six ratio properties. It returns 0 instead of dividing when baseValue
        /// counts as zero under EqualsWithEpsilon, so the grid never shows Infinity or NaN for
        /// missing results.
        /// </summary>
        static double Ratio(double value, double baseValue)
        {
            // The quotient is rounded to two decimals: value 1 and baseValue 3 give 0.33.
            return !baseValue.EqualsWithEpsilon(0) ? Math.Round(value / baseValue, 2) : 0;
        }
    }
}
