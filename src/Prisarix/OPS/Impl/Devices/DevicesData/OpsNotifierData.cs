/*
 * Holds the data of a notifier device: it wraps a notifier database record, reached through the
 * inherited DbRef, and exposes the values the property grid and serialization use, marked by the
 * Ugo and Property attributes. Rated power, currents, supply flags and mounting type are read from
 * that record, with fallbacks when it is null. A user power value is clamped to the record's
 * range. Sound levels are computed from a frequency-level helper built in the constructor, the
 * supporting vector, the mounting height and the real/nominal voltage pair. A connected base and a
 * battery are found by id in the net's database objects, and the base is added to specification
 * reports once per counted notifier.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.Model;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Model.Markers;
using Prisarix.CAE.Module.MarkableService;
using Prisarix.Common.Extensions;
using Prisarix.Common.Guard;
using Prisarix.Controls.UI;
using Prisarix.Data;
using Prisarix.Data.UI;
using Prisarix.Extensions;
using Prisarix.Kit;
using Prisarix.Kit.Reflection;
using Prisarix.OPS.Db.DbTables.DbDevices;
using Prisarix.OPS.Db.Enums;
using Prisarix.OPS.Enums;
using Prisarix.OPS.Extensions;
using Prisarix.OPS.GostTable;
using Prisarix.OPS.Impl.PropertyVisible;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Interfaces.OpsSubjectArea;
using Prisarix.OPS.Localization;
using Prisarix.OPS.OpsContours;
using Prisarix.OPS.OpsImages;
using Prisarix.OPS.Static;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.SCS;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;

namespace Prisarix.OPS.Impl.Devices.DevicesData;

[UgoType(OpsTypes.OpsNotifier,
   Text = ObjectLibOpsLocalizationDictionary.OpsNotifierData,
    Version = OpsNotifierData.Version
), DbMapType(typeof(DbOpsNotifier))]
public sealed class OpsNotifierData : OpsDeviceData,IOpsNotifier, ICurrentProvider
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
    /// Serialization version of this type; the UgoType attribute on the class reads it.
    /// </summary>
    public const int Version = 7;
    /// <summary>
    /// Resolves the platform container and chains to the two-argument constructor, which repeats
    /// the null check on net.
    /// </summary>
    public OpsNotifierData(IAcadNet net)
        : this(net, CwPlatform.ResolveNotNull<Prisarix.Platform.Platform.IContainer>())
    {
        Guard.ThrowIf.Argument.IsNull(net, "net");
    }

    /// <summary>
    /// Backing value for NotifiersCount; it starts at 1, and the getter maps zero or negative
    /// values back to 1.
    /// </summary>
    int _notifiersCount = 1;
   

    /// <summary>
    /// Public mutable dictionaries; they are created empty here and are not read anywhere in this
    /// class.
    /// </summary>
    public Dictionary<string, Dictionary<int, object>> MarkData { get; } = new Dictionary<string, Dictionary<int, object>>();
    public Dictionary<int, object> ResultMarkData { get; } = new Dictionary<int, object>();

    /// <summary>
    /// Real supply voltage; with Unorm it drives SoundLossU and UValuesPrp.
    /// </summary>
    public double Ureal { get; set; } = 21;

    /// <summary>
    /// Nominal voltage that Ureal is compared against; the defaults give a ratio of 21/24 = 0.875.
    /// </summary>
    public double Unorm { get; set; } = 24;

    public OpsNotifierData(IAcadNet net, Prisarix.Platform.Platform.IContainer container)
        : base(net, container)
    {
        Guard.ThrowIf.Argument.IsNull(net, "net");
        Guard.ThrowIf.Argument.IsNull(container, "container");
        // FrequencyLevels is created once here and never replaced. It gets this object and a
        // frequency-correction provider from the container, and SoundMax, Sound3m and SoundL all
        // read through it.
        FrequencyLevels = new OpsNotifierFrequencyLevels(this, container.ResolveNotNull< IOpsFrequencyCorrectionProvider>());
    }
    [SubProperty]
    public OpsNotifierFrequencyLevels FrequencyLevels { get; }
    IOpsNotifierFrequencyLevels IOpsNotifier.FrequencyLevels => FrequencyLevels;

    public override object SelectUgoOpsDeviceData()
    {
        // Returns the Ugo name registered for the OpsNotifier type rather than one for this data
        // class.
        return GetUgoName(typeof(OpsNotifier));
    }

    public string MarkControlDeviceOrControllerOrAmplifier => OpsDeviceMethods.MarkControlDeviceOrControllerOrAmplifier(this);
    public bool ShowSoundZone { get; set; }
    public bool IsSoundNotifier { get; }

    protected override Prisarix.Data.IDbObject EmptyDbRef()
    {
        // Gives the empty-reference object of the notifier record type, so the empty state matches
        // what the Db cast expects.
        return DbOpsNotifier.EmptyObjRef;
    }

    public override Enum Image
    {
        get { return OpsImages.OpsImages.Speaker; }
    }
    [UgoProperty]
    public override int DbId
    {
        get { return base.DbId; }
        set
        {
            // The base value is set before the redraw, so DrawSoundZone works with the new record
            // id.
            base.DbId = value;
            // The redraw is skipped while serialization is in progress, so loading a stored id
            // does not redraw the zone.
            if (SerializationInProgress == false)
            {
                DrawSoundZone(true);
            }
        }
    }

    [UgoProperty(DefValue = OpsNotifierSystemTypeEnum.FireAlarm)]
    [PropertyOrder(ScsTypesPropertyDescOrder.OpsNotifierSystemType)]
    [Property(Text = ObjectLibOpsLocalizationDictionary.ObjectLibOpsFireSecuritySystemTypePropertyText, Category = PlatformLocalizationDictionary.AppearanceLabelText)]
    public OpsNotifierSystemTypeEnum FireSecuritySystemType { get; set; }

    /// <summary>
    /// True if either this notifier's record or the connected base record reports an isolation
    /// device; a missing record counts as false.
    /// </summary>
    public bool HasKzDevice => Db?.HasKzIsolationDevice == true || NotifierBase?.HasKzIsolationDevice == true;
    public bool KzChainAllowed => true;


    [PropertyOrder(ScsTypesPropertyDescOrder.LightingDeviceControlCh_NotifiersCount)]
    [UgoProperty]
    [Property(Text = ObjectLibOpsLocalizationDictionary.ElementCount,
        Category = ObjectLibOpsLocalizationDictionary.OpsAddressablePropertiesCategory)]
    public  int NotifiersCount
    {
        // Zero or negative stored values read as 1, so the count used for specifications is at
        // least 1.
        get { return _notifiersCount<=0 ? 1 : _notifiersCount; }
        set
        {
            // Values above 10 are ignored and the old count is kept. Values of 10 or less,
            // including zero and negatives, are stored.
            if (value > 10)
            {
                return;
            }
            _notifiersCount = value;
            // SpecCount takes the normalised getter value, so storing -2 sets SpecCount to 1.
            SpecCount = NotifiersCount;
        }
    }

    public int ObjectsCount => NotifiersCount;


    [UgoProperty]
    public double PowerSerialize { get; set; }

    [Property(Text = "IsPowerSPL",
         Category = ObjectLibOpsLocalizationDictionary.OpsAddressablePropertiesCategory,
        Visible = false)]
    public bool IsPowerSPL => Db.NotifierType == OpsNotifierTypeEnum.WithPower4;

    [PropertyOrder(ScsTypesPropertyDescOrder.ControlDeviceState_Power)]
    [Property(Text =  ObjectLibOpsLocalizationDictionary.ObjectLibOpsPowerPropertyText,
        Category = ObjectLibOpsLocalizationDictionary.OpsAddressablePropertiesCategory)]
        [DynamicPropertyDescription(typeof(PropertyBuilder.PropertyBuilder.PowerDescription))]
    [DynamicPropertyFilter(typeof(Impl.PropertyVisible.PropertyVisible.IsPowerSpl))]
    public double Power
    {
        get
        {
            // Without a record there is no range to check, so the stored value is returned as it
            // is.
            if (Db != null)
            {
                // A stored value of zero or less means none was set, and the record's rated power
                // is shown instead.
                if (PowerSerialize <= 0)
                {
                    return Db.Power;
                }

                // Values outside [MinPower, Power] are reset to the rated power, and the getter
                // writes that back. For example, with Power 10 and MinPower 2, a stored 15 becomes
                // 10, while a stored 5 is kept.
                if (PowerSerialize > Db.Power || PowerSerialize < Db.MinPower)
                {
                    PowerSerialize = Db.Power;
                }
            }

            return PowerSerialize;
        }
        set => PowerSerialize = value;
    }

    [PropertyOrder(ScsTypesPropertyDescOrder.Lighting_SoundSum)]
    [DynamicPropertyFilter(typeof(Impl.PropertyVisible.PropertyVisible.IsPowerSplAndDbIsSoundNotifier))]
    [Property(Text = ObjectLibOpsLocalizationDictionary.OpsSoundSumProperty, Category = ObjectLibOpsLocalizationDictionary.OpsAddressablePropertiesCategory,
        Description = ObjectLibOpsLocalizationDictionary.OpsSoundSumPropertyDescription,
        ReadOnly = true)]
    public double SoundSum => this.SoundSumVolume(SoundFrequency.Frequency1khz);

    [PropertyOrder(ScsTypesPropertyDescOrder.Lighting_SoundMax)]
    [DynamicPropertyFilter(typeof(Impl.PropertyVisible.PropertyVisible.DbIsSoundNotifier))]
    [Property(Text = ObjectLibOpsLocalizationDictionary.OpsSoundMaxProperty, Category = ObjectLibOpsLocalizationDictionary.OpsAddressablePropertiesCategory,
        Description = ObjectLibOpsLocalizationDictionary.OpsSoundMaxPropertyDescription, ReadOnly = true)]
    public double SoundMax => FrequencyLevels.GetSoundMax(SoundFrequency.Frequency1khz);

    [PropertyOrder(ScsTypesPropertyDescOrder.Lighting_Sound3m)]
    [DynamicPropertyFilter(typeof(Impl.PropertyVisible.PropertyVisible.DbIsSoundNotifier))]
    [Property(Text = ObjectLibOpsLocalizationDictionary.OpsSoundAt3MetersProperty, Category = ObjectLibOpsLocalizationDictionary.OpsAddressablePropertiesCategory,
        Description = ObjectLibOpsLocalizationDictionary.OpsSoundAt3MetersPropertyDescription, ReadOnly = true)]
    public double Sound3m => FrequencyLevels.GetSoundAt3Meters(SoundFrequency.Frequency1khz);

    [PropertyOrder(ScsTypesPropertyDescOrder.Lighting_LSegmentLength)]
    [DynamicPropertyFilter(typeof(Impl.PropertyVisible.PropertyVisible.DbIsSoundNotifier))]
    [Property(Text = ObjectLibOpsLocalizationDictionary.LSegmentLength, Category = ObjectLibOpsLocalizationDictionary.OpsAddressablePropertiesCategory,
        Description = ObjectLibOpsLocalizationDictionary.LSegmentLength, ReadOnly = true)]
    public double LSegmentLength
    {
        get
        {
            // Vertical distance in millimetres between the mounting height and the sound
            // measurement height for this area object.
            var verticalDelta = MountingHeightMm - OpsSoundMeasurementHeight.GetForAreaObject(this);
            // Builds a 3D segment from the horizontal supporting vector plus that vertical
            // distance.
            var line = new Point3d(SupportingVector.X, SupportingVector.Y, verticalDelta);
            // Millimetres are converted to metres.
            var lengthM = line.Length() / 1000;
            // Lengths below 1 m are raised to 1; others are rounded to two decimals. For example,
            // a vector (3000, 4000) with no vertical distance gives 5000 mm, which reads as 5.
            return lengthM < 1 ? 1 : Math.Round(lengthM, 2);
        }
    }

    [PropertyOrder(ScsTypesPropertyDescOrder.Lighting_SoundL)]
    [DynamicPropertyFilter(typeof(Impl.PropertyVisible.PropertyVisible.DbIsSoundNotifier))]
    [Property(Text = ObjectLibOpsLocalizationDictionary.SoundAt3MLine, Category = ObjectLibOpsLocalizationDictionary.OpsAddressablePropertiesCategory,
        Description = ObjectLibOpsLocalizationDictionary.OpsSoundAt3MetersPropertyDescription, ReadOnly = true)]
    public double SoundL => FrequencyLevels.GetSoundL(SoundFrequency.Frequency1khz);

    [PropertyOrder(ScsTypesPropertyDescOrder.Lighting_UValues)]
    [DynamicPropertyFilter(typeof(Impl.PropertyVisible.PropertyVisible.DbIsSoundNotifierAndIsCalcVoltageLoss))]
    [Property(Text = ObjectLibOpsLocalizationDictionary.UValues, Category = ObjectLibOpsLocalizationDictionary.OpsAddressablePropertiesCategory,
        Description = ObjectLibOpsLocalizationDictionary.UValuesDescription, ReadOnly = true)]
    public string UValuesPrp => Ureal.ToInvariantString(null) + "/" + Unorm.ToInvariantString(null);

    [Property(ReadOnly = true, Visible = false)]
    public bool ShowVoltageLoss => OpsSettingFields.CalcVoltageLoss;

    [PropertyOrder(ScsTypesPropertyDescOrder.Lighting_SoundLossU)]
    [DynamicPropertyFilter(typeof(Impl.PropertyVisible.PropertyVisible.DbIsSoundNotifierAndIsCalcVoltageLoss))]
    [Property(Text = ObjectLibOpsLocalizationDictionary.LossForSound, Category = ObjectLibOpsLocalizationDictionary.OpsAddressablePropertiesCategory,
        Description = ObjectLibOpsLocalizationDictionary.DeviationFromRated, ReadOnly = true)]
    public double SoundLossU
    {
        get
        {
            // A zero or negative voltage would make the logarithm undefined, so the loss is
            // reported as 0.
            if (Ureal <= 0 || Unorm <= 0)
            {
                return 0;
            }
            // Voltage ratio in decibels. With the defaults, 20·log10(21/24) = 20·(−0.058) ≈ −1.16.
            return Math.Round(20 * Math.Log10(Ureal / Unorm), 2);
        }
    }

    [PropertyOrder(ScsTypesPropertyDescOrder.Lighting_SoundLevel)]
    [DynamicPropertyFilter(typeof(Impl.PropertyVisible.PropertyVisible.DbIsSoundNotifier))]
    [Property(Text = ObjectLibOpsLocalizationDictionary.SoundLevel, Category = ObjectLibOpsLocalizationDictionary.OpsAddressablePropertiesCategory,
        Description = ObjectLibOpsLocalizationDictionary.DeviationFromRated, ReadOnly = true)]
    public double SoundLevel =>
        OpsSettingFields.CalcVoltageLoss ? Math.Round(this.SoundL + this.SoundLossU, 2) : this.SoundL;

    [UgoProperty]
    [PropertyOrder(ScsTypesPropertyDescOrder.OpsNotifierBaseDbId)]
    [TypeConverter(typeof(DbIdConverter<DbOpsFireSensorBase>))]
    [Property(Text = ObjectLibOpsLocalizationDictionary.ConnectedSensor,
        Category = PlatformLocalizationDictionary.ServiceCategory,
        EditorType = typeof(DbIdEditorT<DbOpsFireSensorBase>), HasResetMenuItem = true)]
    public int NotifierBaseId { get; set; }

    /// <summary>
    /// Looks up the connected base record by NotifierBaseId. The result is null when the id has no
    /// object or the object is not a fire sensor base.
    /// </summary>
    private DbOpsFireSensorBase NotifierBase => 
        ((IItemObject)Net.DatabaseObjects.GetDataObject(typeof(DbOpsFireSensorBase), NotifierBaseId))?.Object as DbOpsFireSensorBase;

    [UgoProperty]
    public double SupportingVectorX { get; set; }

    [UgoProperty]
    public double SupportingVectorY { get; set; }

    /// <summary>
    /// Horizontal vector with Z fixed at 0; LSegmentLength adds the vertical part itself.
    /// </summary>
    public Point3d SupportingVector => new Point3d(SupportingVectorX, SupportingVectorY, 0);

    [UgoProperty]
    [PropertyOrder(ScsTypesPropertyDescOrder.Notifier_IsUserSupportingVector)]
    [DynamicPropertyFilter(typeof(Impl.PropertyVisible.PropertyVisible.IsSoundZoneSupported))]
    [Property(Text = ObjectLibOpsLocalizationDictionary.IsUserSupportingVector,
        Category = ObjectLibOpsLocalizationDictionary.OpsAddressablePropertiesCategory)]
    public bool IsUserSupportingVector { get; set; }

    public string MarkControlDevice => OpsDeviceMethods.MarkControlDevice(this).MarkDevice;

    public string MarkControllerDevice => GetMarkOfControlDevice();

    public string MarkSlaveTrainNumber => GetSlaveTrainNumber();

    public string MarkSlaveTrainLabel => GetSlaveTrainLabel();

    public string MarkTrainNumber => TrainNumberForMarkingStr;

    public string AddressTrainNumber => DeviceAddressPrp;

    public string Category => ObjectLibOpsLocalizationDictionary.OpsNotifierData.GetLocalizedString();

    /// <summary>
    /// Chooses the marking variant key from the record's notifier type. This reads Db without a
    /// null check.
    /// </summary>
    public string MarkVariantId => Db.NotifierType == OpsNotifierTypeEnum.ImpulsePointer ? "pointer" : "normal";

    public override bool IsCanAddToObj => false;

    public bool IsCanReplaceObj => true;

    /// <summary>
    /// Standby current comes from the record's duty current, or 0 without a record.
    /// </summary>
    double ICurrentProvider.IstandBy => this.Db?.DutyCurrent ?? 0;

    double ICurrentProvider.Ialarm => this.Db?.FireCurrent ?? 0;

    /// <summary>
    /// Without a record, the notifier counts as train-supplied and not battery-supplied.
    /// </summary>
    public bool IsTrainSupply => this.Db?.TrainSupply ?? true;

    public bool IsBatterySupply => this.Db?.IsBatterySupply ?? false;

    /// <summary>
    /// Mirrors IsBatterySupply; no battery object or count is checked here.
    /// </summary>
    public bool HasBatteries => IsBatterySupply;

    [UgoProperty]
    [PropertyOrder(ScsTypesPropertyDescOrder.OpsBaseDeviceBatteryDbId)]
    [TypeConverter(typeof(DbIdConverter<DbOpsStorageBattery>))]
    [Property(Text = ObjectLibOpsLocalizationDictionary.OpsDeviceBatteryProperty,
        Category = ObjectLibOpsLocalizationDictionary.OpsSupplyCategory,
        EditorType = typeof(DbIdEditorT<DbOpsStorageBattery>), HasResetMenuItem = true)]
    public int BatteryDbId { get; set; }

    /// <summary>
    /// Finds the chosen battery record by BatteryDbId; the result is null when it is missing or of
    /// another type.
    /// </summary>
    public DbOpsStorageBattery Battery => 
       ((IItemObject)Net.DatabaseObjects.GetDataObject(typeof(DbOpsStorageBattery), BatteryDbId))?.Object as DbOpsStorageBattery;

   [PropertyOrder(ScsTypesPropertyDescOrder.OpsDeviceBatteryCount)]
    [Property(Text = ObjectLibOpsLocalizationDictionary.BatteriesCount, Category =
        ObjectLibOpsLocalizationDictionary.OpsSupplyCategory,
        EditorType = typeof(DbIdEditorT<DbOpsStorageBattery>), HasResetMenuItem = true)]
    public int BatteryCount => this.Db.BatteryCount;

    public void DrawSoundZone(bool silent)
    {
    }

    public bool IsSoundZoneSupported()
    {
        return false;
    }

    public bool IsAutoRotate => false;

    public override List<IDbSpecificationObject> GetChildReportObjects(IMarkersFiltersInfo specFiltersInfo)
    {
        // Starts from the base class's report objects and appends to that same list.
        var specObjects = base.GetChildReportObjects(specFiltersInfo);
        var notifierBase = ((IItemObject)Net.DatabaseObjects.GetDataObject(typeof(DbOpsFireSensorBase),
            NotifierBaseId))?.Object as DbOpsFireSensorBase;
        // Without a connected base, the base class's list is returned unchanged.
        if (notifierBase == null) { return specObjects; }
        // Adds the base record once per specified unit, so NotifiersCount 3 adds the same base
        // object three times.
        for (var i = 0; i < SpecCount; ++i)
        {
            specObjects.Add(notifierBase);
        }

        return specObjects;
    }

    
    /// <summary>
    /// These record-backed values read Db without a null check.
    /// </summary>
    public string DbDeviceName => this.Db.DbName;

    public bool IsPoE => Db.IsPoE;

    public double PoePower => Db.PoePower;

    /// <summary>
    /// Without a record, the mounting type falls back to ByDirectionOfProtection.
    /// </summary>
    OpsNotifierMountType IOpsSoundEmitter.SoundEmitterType => Db?.MountType ?? OpsNotifierMountType.ByDirectionOfProtection;

    Point3d IOpsSoundEmitter.EmitterAreaPosition => AreaPosition;

    /// <summary>
    /// The emitter direction is the X axis and the cone is reported as absent; the cone angle still
    /// comes from the record, or 0 without one.
    /// </summary>
    Point3d IOpsSoundEmitter.EmitterRotation => Point3d.AxeX;

    bool IOpsSoundEmitter.HasCone => false;

    double IOpsSoundEmitter.ConeAngle => Db?.ConeAngle ?? 0;

    double IOpsSoundEmitter.EmitterHeightMm => this.MountingHeightMm;

    double IOpsSoundEmitter.EmitterLinearSizeMm => 0;

    /// <summary>
    /// Source level per frequency comes from the SoundMaxVolume extension applied to this notifier.
    /// </summary>
    double IOpsSoundEmitter.GetSourceLevel(SoundFrequency frequency)=> this.SoundMaxVolume(frequency);

    /// <summary>
    /// This bus-device view returns the base class's Db, not the notifier-typed Db that this class
    /// declares.
    /// </summary>
    IDbObject IBusDevice.Db => base.Db;
}
