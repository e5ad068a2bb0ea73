/*
 * Models a notification device in a drawing's network. It covers its sound figures, sound-zone
 * graphics, power, battery and base records, and marking strings. The sound values build on one
 * another: FrequencyLevels gives the max, 3 m and L levels at 1000 Hz, and SoundLevel adds a
 * voltage-loss term from Ureal and Unorm when OpsSettingFields.CalcVoltageLoss is on. Changing
 * DbId, the mounting height or ShowSoundZone calls DrawSoundZone. It finds the enclosing contour,
 * may consult the farthest-point service, then refreshes the view, and Redraw2D draws from
 * SupportingVector and the record's cone angle. The base and battery records are looked up by id
 * in the net's database objects on every access.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.Acad.Objects;
using Prisarix.CAE;
using Prisarix.CAE.Db;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Model.Markers;
using Prisarix.CAE.Module.MarkableService;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.Common.Guard;
using Prisarix.Common.Nets;
using Prisarix.Data;
using Prisarix.Data.UI;
using Prisarix.Extensions;
using Prisarix.Kit;
using Prisarix.Kit.Reflection;
using Prisarix.OPS.Attributes;
using Prisarix.OPS.Db;
using Prisarix.OPS.Db.DbTables.BaseItems;
using Prisarix.OPS.Db.DbTables.DbDevices;
using Prisarix.OPS.Db.Enums;
using Prisarix.OPS.Enums;
using Prisarix.OPS.Extensions;
using Prisarix.OPS.GostTable;
using Prisarix.OPS.Impl.Devices.DevicesData.PropertyBuilder;
using static Prisarix.OPS.Impl.PropertyVisible.PropertyVisible;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Interfaces.OpsSubjectArea;
using Prisarix.OPS.Interfaces.Services;
using Prisarix.OPS.Localization;
using Prisarix.OPS.OpsContours;
using Prisarix.OPS.Static;
using Prisarix.Platform;
using Prisarix.Platform.Platform;
using Prisarix.Reflection;
using Prisarix.Studio.Forms;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;
using Prisarix.OPS.Impl.PropertyVisible;
using Prisarix.Platform.Localization;
using IContainer = Prisarix.Platform.Platform.IContainer;

namespace Prisarix.OPS.Impl.Devices
{
    /// <summary>
    /// Most computed properties read the record through Db, which is null until a DbOpsNotifier
    /// record is attached; members that dereference Db without a check need that record.
    /// </summary>
    [MainImplementedInterface(typeof(IOpsNotifier), DeviceCreateType.Notifier)]
    [DbMapType(typeof(DbOpsNotifier))]
    [PropertyGridMenuProvider(typeof(OpsNotifierMenu))]
    [Acad.UgoType(5004, Text = ObjectLibOpsLocalizationDictionary.Notifier, Version = Version)]
    public sealed class OpsNotifier : OpsDevice, IOpsNotifier, ICurrentProvider
    {
        /// <summary>
        /// The record typed as IOpsNotifier declares it; the Db of this class hides the inherited ones, so the
        /// interface member is implemented explicitly.
        /// </summary>
        global::Prisarix.OPS.Db.DbTables.DbDevices.IDbOpsNotifier global::Prisarix.OPS.Interfaces.OpsDeviceShells.IOpsNotifier.Db => Db as global::Prisarix.OPS.Db.DbTables.DbDevices.IDbOpsNotifier;

        /// <summary>
        /// The record typed as IOpsNotifierDbProvider declares it; the Db of this class hides the inherited ones, so the
        /// interface member is implemented explicitly.
        /// </summary>
        global::Prisarix.OPS.Db.DbTables.DbDevices.IDbOpsNotifier global::Prisarix.OPS.Interfaces.OpsDeviceShells.IOpsNotifierDbProvider.Db => Db as global::Prisarix.OPS.Db.DbTables.DbDevices.IDbOpsNotifier;

        /// <summary>
        /// The notifier's database record; null while the object has no record of the notifier type.
        /// </summary>
        public new DbOpsNotifier Db => DbRef as DbOpsNotifier;

        /// <summary>
        /// Supplied to the UgoType attribute on the class as its Version.
        /// </summary>
        public const int Version = 27;
        /// <summary>
        /// Takes the container from CwPlatform, so one must be registered before this overload is
        /// used; the chained constructor then performs the remaining setup.
        /// </summary>
        public OpsNotifier([NotNull] IAcadNet net)
            : this(net, CwPlatform.ResolveNotNull<IContainer>())
        {
            ThrowIf.Argument.IsNull(net, nameof(net));
        }

        public OpsNotifier([NotNull] IAcadNet net, [NotNull] IContainer container) : base(net, container)
        {
            ThrowIf.Argument.IsNull(net, nameof(net));
            ThrowIf.Argument.IsNull(container, nameof(container));
            // FrequencyLevels is created once, here, from this notifier and the container's
            // frequency correction provider; the container must resolve that provider or
            // construction fails.
            FrequencyLevels = new OpsNotifierFrequencyLevels(this, container.ResolveNotNull<IOpsFrequencyCorrectionProvider>());
        }

        #region Sec.func

        public Dictionary<string, Dictionary<int, object>> MarkData { get; } = new Dictionary<string, Dictionary<int, object>>();
        public Dictionary<int, object> ResultMarkData { get; } = new Dictionary<int, object>();

        /// <summary>
        /// Ureal and Unorm start at 21 and 24; they feed UValuesPrp and SoundLossU, and through
        /// SoundLossU they also feed SoundLevel.
        /// </summary>
        public double Ureal { get; set; } = 21;
        public double Unorm { get; set; } = 24;

        #endregion

        [SubProperty]
        public OpsNotifierFrequencyLevels FrequencyLevels { get; }

        /// <summary>
        /// Gives the interface the same object as the concrete property.
        /// </summary>
        IOpsNotifierFrequencyLevels IOpsNotifier.FrequencyLevels => FrequencyLevels;

        protected override string GetTooltipString()
        {
            // Appends the count line to the base tooltip; the sound level line is added only when
            // the record is a sound notifier, and Db must be non-null here.
            var str = base.GetTooltipString();
            str += Environment.NewLine;
            str += string.Format(ObjectLibOpsLocalizationDictionary.AddressTooltipTrainNumber.GetLocalizedString(), NotifiersCount, Environment.NewLine);
            if (Db.IsSoundNotifier)
            {
                str += string.Format(ObjectLibOpsLocalizationDictionary.SoundLevelTooltip.GetLocalizedString(), DoubleParser.ToString(SoundLevel, null));
            }
            return str;
        }

        /// <summary>
        /// New instances default to the security system type.
        /// </summary>
        [UgoProperty(DefValue = OpsNotifierSystemTypeEnum.Security)]
        [PropertyOrder(228), Property(Text = ObjectLibOpsLocalizationDictionary.FireSecuritySystemType, Category = PlatformLocalizationDictionary.CategoryUgo)]
        public OpsNotifierSystemTypeEnum FireSecuritySystemType { get; set; }



        /// <summary>
        /// Because &amp;&amp; binds tighter than ||, this is true when either the notifier's own
        /// record or its base record reports an isolation device; a missing record on either side
        /// counts as false.
        /// </summary>
        public bool HasKzDevice => Db != null && Db.HasKzIsolationDevice || NotifierBase != null && NotifierBase.HasKzIsolationDevice;

        public bool KzChainAllowed => true;

        public string MarkControlDeviceOrControllerOrAmplifier => OpsDeviceMethods.MarkControlDeviceOrControllerOrAmplifier(this);

        [PropertyOrder(200)]
        [DynamicPropertyFilter(typeof(IsSoundZoneSupported))]
        [Property(Text = ObjectLibOpsLocalizationDictionary.ShowSoundZone, Category = ObjectLibOpsLocalizationDictionary.MitItemOrderingPropertyCategory)]
        public bool ShowSoundZone
        {
            get
            {
                // The property mirrors the graphics context's visibility flag and keeps no value
                // of its own.
                return WoGraphicContext.IsWoGraphicsVisible;
            }

            set
            {
                // Assigning the current value does nothing, so repeated assignments cause no
                // redraw.
                if (WoGraphicContext.IsWoGraphicsVisible == value)
                {
                    return;
                }

                WoGraphicContext.IsWoGraphicsVisible = value;
                // Turning the zone on redraws it silently; turning it off only clears the flag,
                // without a redraw.
                if (value)
                {
                    DrawSoundZone(true);
                }
            }
        }

        protected override IDbObject EmptyDbRef()
        {
            return DbOpsNotifier.EmptyObjRef;
        }

        public override Enum Image => OpsImages.OpsImages.Notifier;

        /// <summary>
        /// Backing value for NotifiersCount, starting at 1.
        /// </summary>
        private int _notifiersCount = 1;
        [Acad.UgoProperty]
        public override int DbId
        {
            get
            {
                return base.DbId;
            }
            set
            {
                // After a record change the zone is redrawn, except during serialization, so
                // loading an object does not trigger contour lookups.
                base.DbId = value;
                if (SerializationInProgress)
                {
                    return;
                }
                DrawSoundZone(true);
            }
        }

        [PropertyOrder(205)]
        [Acad.UgoProperty]
        [Property(Text = ObjectLibOpsLocalizationDictionary.ObjectQuant, Category = ObjectLibOpsLocalizationDictionary.MitItemOrderingPropertyCategory)]
        public int NotifiersCount
        {
            get
            {
                // Stored values of zero or below read back as 1.
                if (_notifiersCount <= 0)
                {
                    return 1;
                }

                return _notifiersCount;
            }

            set
            {
                // Values above 10 are ignored without error; any other value, including zero or a
                // negative, is stored.
                if (value > 10)
                {
                    return;
                }

                _notifiersCount = value;
                // SpecCount is taken from the getter, not from value, so assigning 0 stores 0 but
                // sets SpecCount to 1.
                SpecCount = NotifiersCount;
            }
        }

        public int ObjectsCount => NotifiersCount;

        /// <summary>
        /// The persisted, unclamped power value; Power validates it against the record when read.
        /// </summary>
        [Acad.UgoProperty]
        public double PowerSerialize { get; set; }

        [Property(Text = "IsPowerSPL", Category = ObjectLibOpsLocalizationDictionary.MitItemOrderingPropertyCategory, Visible = false)]
        public bool IsPowerSPL => Db.NotifierType == OpsNotifierTypeEnum.PowerSpl;

        [PropertyOrder(206)]
        [Property(Text = ObjectLibOpsLocalizationDictionary.Power, Category = ObjectLibOpsLocalizationDictionary.MitItemOrderingPropertyCategory)]
        [DynamicPropertyFilter(typeof(IsPowerSpl))]
        [DynamicPropertyDescription(typeof(PropertyBuilder.PowerDescription))]
        public double Power
        {
            get
            {
                // Without a record the stored value is returned unchecked.
                if (Db == null)
                {
                    return PowerSerialize;
                }

                // A stored value of zero or below means the record's rated power is used.
                if (PowerSerialize <= 0)
                {
                    return Db.Power;
                }

                // Out-of-range values are overwritten in storage, so this getter changes state.
                // With Power 15 and MinPower 5, a stored 20 or 3 becomes 15, and a stored 10 stays
                // 10.
                if (PowerSerialize > Db.Power || PowerSerialize < Db.MinPower)
                {
                    PowerSerialize = Db.Power;
                }

                return PowerSerialize;
            }
            set
            {
                PowerSerialize = value;
            }
        }

        [PropertyOrder(208)]
        [DynamicPropertyFilter(typeof(IsPowerSplAndDbIsSoundNotifier))]
        [Property(Text = ObjectLibOpsLocalizationDictionary.SoundSum,
          Category = ObjectLibOpsLocalizationDictionary.MitItemOrderingPropertyCategory,
          Description = ObjectLibOpsLocalizationDictionary.SoundSumDescription,
          ReadOnly = true)]
        public double SoundSum => this.SoundSumVolume(SoundFrequency.Hz1000);

        [PropertyOrder(212)]
        [DynamicPropertyFilter(typeof(DbIsSoundNotifier))]
        [Property(Text = ObjectLibOpsLocalizationDictionary.SoundMax,
          Category = ObjectLibOpsLocalizationDictionary.MitItemOrderingPropertyCategory,
          Description = ObjectLibOpsLocalizationDictionary.SoundMaxDescription,
          ReadOnly = true)]
        public double SoundMax
        {
            get { return FrequencyLevels.GetSoundMax(SoundFrequency.Hz1000); }
        }

        [PropertyOrder(216)]
        [DynamicPropertyFilter(typeof(DbIsSoundNotifier))]
        [Property(Text = ObjectLibOpsLocalizationDictionary.Sound3m,
          Category = ObjectLibOpsLocalizationDictionary.MitItemOrderingPropertyCategory,
          Description = ObjectLibOpsLocalizationDictionary.Sound3mDescription,
          ReadOnly = true)]
        public double Sound3m
        {
            get { return FrequencyLevels.GetSoundAt3Meters(SoundFrequency.Hz1000); }
        }

        [PropertyOrder(219)]
        [DynamicPropertyFilter(typeof(DbIsSoundNotifier))]
        [Property(Text = ObjectLibOpsLocalizationDictionary.LSegmentLength,
          Category = ObjectLibOpsLocalizationDictionary.MitItemOrderingPropertyCategory,
          Description = ObjectLibOpsLocalizationDictionary.LSegmentLength,
          ReadOnly = true)]
        public double LSegmentLength
        {
            get
            {
                // Vertical drop from the mounting height to the sound measurement height for the
                // area this object is in, in millimetres.
                var height = MountingHeightMm - OpsSoundMeasurementHeight.GetForAreaObject(this);
                // The horizontal supporting vector is combined with that drop, giving the
                // straight-line distance from the notifier to the measurement point.
                var point = new Point3d(SupportingVector.X, SupportingVector.Y, height);
                var val = point.Length() / 1000d;
                // The result is converted to metres and never reported below 1. For example, X
                // 3000, Y 0 and a 4000 drop give 5000 mm, so 5 m; a 600 mm length gives 1.
                return val < 1d ? 1d : Math.Round(val, 2);
            }
        }

        [PropertyOrder(221)]
        [DynamicPropertyFilter(typeof(DbIsSoundNotifier))]
        [Property(Text = ObjectLibOpsLocalizationDictionary.SoundL,
          Category = ObjectLibOpsLocalizationDictionary.MitItemOrderingPropertyCategory,
          Description = ObjectLibOpsLocalizationDictionary.Sound3mDescription,
          ReadOnly = true)]
        public double SoundL
        {
            get { return FrequencyLevels.GetSoundL(SoundFrequency.Hz1000); }
        }

        [PropertyOrder(224)]
        [DynamicPropertyFilter(typeof(DbIsSoundNotifierAndIsCalcVoltageLoss))]
        [Property(Text = ObjectLibOpsLocalizationDictionary.UValues,
          Category = ObjectLibOpsLocalizationDictionary.MitItemOrderingPropertyCategory,
          Description = ObjectLibOpsLocalizationDictionary.UValuesDescription,
          ReadOnly = true)]
        public string UValuesPrp => Ureal.ToInvariantString() + "/" + Unorm.ToInvariantString();

        [PropertyOrder(225)]
        [DynamicPropertyFilter(typeof(DbIsSoundNotifierAndIsCalcVoltageLoss))]
        [Property(Text = ObjectLibOpsLocalizationDictionary.SoundLossU,
          Category = ObjectLibOpsLocalizationDictionary.MitItemOrderingPropertyCategory,
          Description = ObjectLibOpsLocalizationDictionary.SoundLossUDescription,
          ReadOnly = true)]
        public double SoundLossU
        {
            get
            {
                // Computes the gain in decibels of Ureal relative to Unorm. With the defaults,
                // 20·log10(21/24) = 20·(−0.058), about −1.16. A non-positive voltage yields 0
                // instead of an invalid logarithm.
                return Ureal <= 0 || Unorm <= 0 ? 0 : Math.Round(20 * Math.Log10(Ureal / Unorm), 2);
            }
        }

        [PropertyOrder(226)]
        [DynamicPropertyFilter(typeof(DbIsSoundNotifier))]
        [Property(Text = ObjectLibOpsLocalizationDictionary.SoundLevel,
          Category = ObjectLibOpsLocalizationDictionary.MitItemOrderingPropertyCategory,
          Description = ObjectLibOpsLocalizationDictionary.SoundLossUDescription,
          ReadOnly = true)]
        public double SoundLevel
        {
            // With voltage loss enabled the loss is added to SoundL and rounded, so SoundL 80
            // becomes 78.84 with the defaults; otherwise SoundL is returned unrounded.
            get { return OpsSettingFields.CalcVoltageLoss ? Math.Round(SoundL + SoundLossU, 2) : SoundL; }
        }

        [UgoProperty]
        [PropertyOrder(227)]
        [TypeConverter(typeof(DbIdConverter<DbOpsFireSensorBase>))]
        [Property(Text = ObjectLibOpsLocalizationDictionary.PropertyGasBaseSensorName, Category = PlatformLocalizationDictionary.CategoryMain,
            EditorType = typeof(DbIdEditorT<DbOpsFireSensorBase>), HasResetMenuItem = true)]
        public int NotifierBaseId { get; set; }

        /// <summary>
        /// Null when no object has that id or the object is not a fire-sensor base record.
        /// </summary>
        private DbOpsFireSensorBase NotifierBase => (Net.DatabaseObjects.GetDataObject(typeof(DbOpsFireSensorBase), NotifierBaseId) as IItemObject)?.Object
            as DbOpsFireSensorBase;



        public override bool IsDictate
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// The supporting vector's components are persisted separately; the vector itself is always
        /// flat, with Z 0, and is measured from the notifier.
        /// </summary>
        [UgoProperty]
        public double SupportingVectorX { get; set; }

        [UgoProperty]
        public double SupportingVectorY { get; set; }

        /// <summary>
        /// Вектор от источника звука.
        /// </summary>
        public Point3d SupportingVector
        {
            get
            {
                return new Point3d(SupportingVectorX, SupportingVectorY, 0);
            }
        }

        /// <summary>
        /// When set, DrawSoundZone skips the contour check and the farthest-point service and only
        /// refreshes the view.
        /// </summary>
        [UgoProperty]
        [PropertyOrder(201)]
        [DynamicPropertyFilter(typeof(IsSoundZoneSupported))]
        [Property(Text = ObjectLibOpsLocalizationDictionary.IsUserSupportingVector, Category = ObjectLibOpsLocalizationDictionary.MitItemOrderingPropertyCategory)]
        public bool IsUserSupportingVector { get; set; }

        public string MarkControlDevice
        {
            get
            {
                return OpsDeviceMethods.MarkControlDevice(this).MarkDevice;
            }
        }

        public string MarkControllerDevice
        {
            get
            {
                return GetMarkOfControlDevice();
            }
        }

        public string MarkSlaveTrainNumber
        {
            get
            {
                return GetSlaveTrainNumber();
            }
        }

        public string MarkSlaveTrainLabel
        {
            get
            {
                return GetSlaveTrainLabel();
            }
        }

        public string MarkTrainNumber
        {
            get
            {
                return TrainNumberForMarkingStr;
            }
        }

        public string AddressTrainNumber
        {
            get
            {
                return DeviceAddressPrp;
            }
        }

        public override string Category
        {
            get { return ObjectLibOpsLocalizationDictionary.Notifier.GetLocalizedString(); }
        }

        public string MarkVariantId
        {
            get
            {
                // Zone-border notifiers use the "pointer" marking variant and every other type
                // uses "normal"; Db must be non-null.
                return (Db.NotifierType == OpsNotifierTypeEnum.ZoneBorder) ? "pointer" : "normal";
            }
        }

        public bool HasBatteries
        {
            get
            {
                return IsBatterySupply;
            }
        }

        [UgoProperty]
        [PropertyOrder(105)]
        [TypeConverter(typeof(DbIdConverter<DbOpsStorageBattery>))]
        [Property(Text = ObjectLibOpsLocalizationDictionary.IntType, Category = ObjectLibOpsLocalizationDictionary.MainSettingCategory,
            EditorType = typeof(DbIdEditorT<DbOpsStorageBattery>), HasResetMenuItem = true)]
        public int BatteryDbId { get; set; }

        public DbOpsStorageBattery Battery
        {
            get
            {
                // Resolved on every read; null when BatteryDbId matches no battery record.
                return (Net.DatabaseObjects.GetDataObject(typeof(DbOpsStorageBattery), BatteryDbId) as IItemObject)?.Object
                    as DbOpsStorageBattery;
            }
        }

        [PropertyOrder(106)]
        [Property(Text = ObjectLibOpsLocalizationDictionary.AddingItemsCount, Category = ObjectLibOpsLocalizationDictionary.MainSettingCategory,
            EditorType = typeof(DbIdEditorT<DbOpsStorageBattery>), HasResetMenuItem = true)]
        public int BatteryCount
        {
            // Read from the record, so it needs a non-null Db.
            get { return Db.BatteryCount; }
        }

        protected override void OnMountingHeightChanged()
        {
            base.OnMountingHeightChanged();
            // Height affects the sound figures, so the zone is redrawn silently after the base
            // handling.
            DrawSoundZone(true);
        }

        public override List<IDbSpecificationObject> GetChildReportObjects(IMarkersFiltersInfo specFiltersInfo)
        {
            var res = base.GetChildReportObjects(specFiltersInfo);
            // Same lookup as NotifierBase, repeated here.
            var notifierBase = (Net.DatabaseObjects.GetDataObject(typeof(DbOpsFireSensorBase), NotifierBaseId) as IItemObject)?.Object
                as DbOpsFireSensorBase;
            if (notifierBase == null)
            {
                return res;
            }
            // The base record is added once per specified unit, so three notifiers with a base add
            // three base entries to the report.
            for (var i = 0; i < SpecCount; i++)
            {
                res.Add(notifierBase);
            }
            return res;
        }

        public override bool IsCanAddToObj { get { return false; } }

        public override bool IsCanReplaceObj => true;

        #region Implementation of ICurrentProvider

        double ICurrentProvider.IstandBy
        {
            get
            {
                // A missing record yields zero standby and alarm currents instead of an exception.
                return Db == null ? 0 : Db.DutyCurrent;
            }
        }
        double ICurrentProvider.Ialarm
        {
            get
            {
                return Db == null ? 0 : Db.FireCurrent;
            }
        }

        /// <summary>
        /// Unlike IsBatterySupply, this is true when there is no record.
        /// </summary>
        public bool IsTrainSupply => Db == null || Db.TrainSupply;



        public bool IsBatterySupply
        {
            get
            {
                return Db == null ? false : Db.IsBatterySupply;
            }
        }

        #endregion

        public void DrawSoundZone(bool silent = false)
        {
            // Resolve may return null; in that case the service step is skipped and the view is
            // still updated.
            var tofService = CwPlatform.Resolve<IOpsFarthestPointService>();
            var mainContour = GetMainContour();
            // Without an enclosing contour, only a user-set vector allows drawing.
            if (mainContour == null && !IsUserSupportingVector)
            {
                return;
            }

            // When the vector is automatic, a failed farthest-point lookup stops the redraw.
            if (!IsUserSupportingVector && tofService != null)
            {
                if (mainContour == null || !tofService.TryGetFarthestPoint(mainContour, this, silent))
                {
                    return;
                }
            }

            UpdateView();
        }

        public bool IsAutoRotate => false;

        /// <summary>
        /// Order matters: GetMainContour returns the first match, so a room contour wins over a
        /// zone contour, and a zone over a territory.
        /// </summary>
        private static readonly Type[] ContourHierarchy =
        {
            typeof(IRoomContour),
            typeof(IBimZoneAreaContour),
            typeof(IBimTerritoryAreaContour)
        };

        private IAcadContour GetMainContour()
        {
            foreach (var type in ContourHierarchy)
            {
                var contour = this.GetContourByType(type);
                if (contour != null)
                {
                    return contour;
                }
            }
            return null;
        }

        /// <summary>
        /// An empty record or any notifier type other than point, PowerSpl or cone disables the
        /// sound zone, its properties and its 2D drawing.
        /// </summary>
        public bool IsSoundZoneSupported()
        {
            if (this.IsEmptyDbRef())
            {
                return false;
            }

            return Db?.NotifierType == OpsNotifierTypeEnum.Point
                || Db?.NotifierType == OpsNotifierTypeEnum.PowerSpl
                || Db?.NotifierType == OpsNotifierTypeEnum.Cone;
        }

        protected override void Redraw2D()
        {
            if (!IsSoundZoneSupported())
            {
                return;
            }

            // All graphics are drawn in local coordinates from the device origin.
            var origin = new Point3d();
            if (Db.MountType != OpsNotifierMountType.WallRail)
            {
                // Wall-rail notifiers get no supporting-vector line.
                WoGraphicContext.WoGraphicsAddLine(origin, SupportingVector, OpsSettingFields.SupportingVectorLayerName, false);
            }
            // The vector's length is the zone radius for the cone borders and the arc.
            var len = SupportingVector.Length();
            var xScaleVector = new Point3d(len, 0, 0);
            double angle;
            if (!Db.ConeAngle.EqualsWithEpsilon(360) && Db.MountType != OpsNotifierMountType.WallRail)
            {
                // ConeAngle is in degrees. Dividing by 180 and multiplying by the angle between +X
                // and −X, which is half a turn, converts it to the drawing's angle unit, so a 90°
                // cone gives borders at a quarter turn each side of X.
                angle = (Db.ConeAngle / 180) * MathUtils.AngleBetweenVectors(Point3d.AxeX, Point3d.AxeX * -1, Point3d.AxeZ);
                // The axis mark is drawn at 20% of the radius along local X.
                WoGraphicContext.WoGraphicsAddLine(origin, xScaleVector * 0.2, OpsSettingFields.AxeLayerName, true);
                var leftBorder = xScaleVector.GetRotated(Point3d.AxeZ, angle / 2);
                var rightBorder = xScaleVector.GetRotated(Point3d.AxeZ, -angle / 2);
                WoGraphicContext.WoGraphicsAddLine(origin, leftBorder, OpsSettingFields.ConeLayerName, true);
                WoGraphicContext.WoGraphicsAddLine(origin, rightBorder, OpsSettingFields.ConeLayerName, true);
            }
            else
            {
                // A full 360° cone, or a wall-rail mount, draws no axis or borders, and the arc
                // below gets both bounds at zero.
                angle = 0;
            }
            WoGraphicContext.WoGraphicsAddArc(origin, Point3d.AxeZ, -angle / 2,
              angle / 2, len, OpsSettingFields.ConeLayerName, true, false);
        }

        private Point3d BoxSize
        {
            get
            {
                // A zero box means "no box": no record, or a width or height of 10 or less.
                if (Db == null)
                {
                    return new Point3d();
                }
                if (Db.DbWidth <= 10 || Db.DbHeight <= 10)
                {
                    return new Point3d();
                }
                // Width is used for both X and Y, so the body has a square footprint.
                return new Point3d(Db.DbWidth, Db.DbWidth, Db.DbHeight);
            }
        }

        protected override List<IViewPart> GetOpsDevice3DViews()
        {
            // Ceiling mounts and objects without a record use the inherited 3D views.
            if (Db == null || Db.MountType == OpsNotifierMountType.Ceilling)
            {
                return base.GetOpsDevice3DViews();
            }
            var resList = new List<IViewPart>();

            var valueBoxSize = BoxSize;
            // When the box is zero, an empty list is returned and no 3D body is shown.
            if (valueBoxSize != new Point3d(0, 0, 0))
            {
                var y = valueBoxSize.Y;
                var z = valueBoxSize.Z;
                // A cylinder with a radius of half the width and the record's height, placed at
                // −z/2 on Z.
                var cylinder = ConeViewPart.GetCylinder(new Point3d(0, 0, -z / 2), y / 2, z);
                resList.Add(cylinder);
            }
            return resList;
        }

        public string DbDeviceName => Db.DbName;

        public bool IsPoE => Db.IsPoE;

        public double PoePower => Db.PoePower;

        /// <summary>
        /// Without a record the emitter is treated as ceiling-mounted.
        /// </summary>
        OpsNotifierMountType IOpsSoundEmitter.SoundEmitterType => Db?.MountType ?? OpsNotifierMountType.Ceilling;

        Point3d IOpsSoundEmitter.EmitterAreaPosition => AreaPosition;

        Point3d IOpsSoundEmitter.EmitterRotation => Rotation;

        bool IOpsSoundEmitter.HasCone => true;

        /// <summary>
        /// Reports a cone for every notifier, but its angle is 0 when there is no record.
        /// </summary>
        double IOpsSoundEmitter.ConeAngle => Db?.ConeAngle ?? 0;

        /// <summary>
        /// Высота установки прибора.
        /// </summary>
        double IOpsSoundEmitter.EmitterHeightMm => MountingHeightMm;

        /// <summary>
        /// The emitter is treated as a point source with no linear size.
        /// </summary>
        double IOpsSoundEmitter.EmitterLinearSizeMm => 0;

        double IOpsSoundEmitter.GetSourceLevel(SoundFrequency frequency)
        {
            // The source level for any frequency comes from the SoundMaxVolume extension for this
            // notifier.
            return this.SoundMaxVolume(frequency);
        }
    }
}
