/*
 * Specializes fire sensor data for a point sensor. Its image, mark variant and short-circuit chain
 * rule are chosen from the record's FirePointSensorType. The constructor sets a localized default
 * Label. Image, KzChainAllowed, MarkVariantId and BatteryCount read Db without a null check, while
 * the current and autonomous-mode members fall back to defaults when there is no record. Report
 * output takes the base class's child list and adds the sensor base when one is attached and the
 * filter shows this sensor.
 */
using Prisarix.Acad;
using Prisarix.Acad.Objects;
using Prisarix.CAE;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Model.Markers;
using Prisarix.Data;
using Prisarix.Data.UI;
using Prisarix.OPS.Db.DbTables.BaseItems;
using Prisarix.OPS.Db.DbTables.DbAnnunciators;
using Prisarix.OPS.Db.DbTables.DbDevices;
using Prisarix.OPS.Db.Enums;
using Prisarix.OPS.Enums;
using Prisarix.OPS.Impl.Devices.FireAlarm;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Interfaces.OpsDeviceShells.FireAlarm;
using Prisarix.OPS.Interfaces.OpsSubjectArea;
using Prisarix.OPS.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Utils.Point3d;
using System.Collections.Generic;
using System.ComponentModel;

namespace Prisarix.OPS.Impl.Devices.DevicesData;

[DbMapType(typeof(DbOpsFirePointSensor))]
[UgoType(5055, Text = ObjectLibOpsLocalizationDictionary.FirePointSensor, Version = Version)]
public sealed class OpsFirePointSensorData : OpsFireSensorData, IOpsFirePointSensor, ICurrentProvider, ILabeledObjectEx
{
    /// <summary>
    /// The record typed as IOpsDevice declares it; the Db of this class hides the inherited ones, so the
    /// interface member is implemented explicitly.
    /// </summary>
    global::Prisarix.OPS.Db.DbTables.BaseItems.DbOpsDevice global::Prisarix.OPS.Interfaces.OpsDeviceShells.IOpsDevice.Db => Db as global::Prisarix.OPS.Db.DbTables.BaseItems.DbOpsDevice;

    /// <summary>
    /// Shadows the base class's Version constant, so the UgoType attribute above gets 6 rather than
    /// the 4 declared in OpsFireSensorData.
    /// </summary>
    public const int Version = 6;

    /// <summary>
    /// The label is set once at construction from the localization dictionary, so it follows the
    /// language active at that moment.
    /// </summary>
    public OpsFirePointSensorData(IAcadNet net) : base(net) { Label = LocalizationManagerExtension.GetLocalizedString(ObjectLibOpsLocalizationDictionary.FirePointSensorLabel); }

    /// <summary>
    /// Hides the inherited Db and is null when DbRef is not a DbOpsFirePointSensor.
    /// </summary>
    public new DbOpsFirePointSensor Db => DbRef as DbOpsFirePointSensor;

    /// <summary> Зона установки датчика </summary>
    public string FireProtectionZone { get; set; }

    /// <summary>
    /// Returns the empty point-sensor record so the base class does not fall back to a plain
    /// fire-sensor placeholder.
    /// </summary>
    protected override IDbObject EmptyDbRef() { return DbOpsFirePointSensor.EmptyObjRef; }

    public override object SelectUgoOpsDeviceData() { return GetUgoName(typeof(OpsFirePointSensor)); }

    /// <summary>
    /// Overrides the base value of true. Only the HandActivationStop type forbids the chain; every
    /// other type, including HandActivationStart, allows it.
    /// </summary>
    public override bool KzChainAllowed => Db.FirePointSensorType != OpsFirePointSensorTypeEnum.HandActivationStop;

    /// <summary> Место установки датчика </summary>
    [UgoProperty]
    [Property(Text = ObjectLibOpsLocalizationDictionary.FpsInstPlace, Category = ObjectLibOpsLocalizationDictionary.FirePointSensorProperties)]
    public OpsFpsInstPlace InstalationPlace { get; set; }

    /// <inheritdoc />
    public override bool GetAutonomousMode()
    {
        // Reports the stand-alone flag from the record, and false when there is no record.
        return Db?.IsStandAloneMode ?? false;
    }

    public override System.Enum Image
    {
        get
        {
            // Starts from FirePointSensor3, so any type not listed below also gets this image.
            OpsImages.OpsImages image = OpsImages.OpsImages.FirePointSensor3;
            switch(Db.FirePointSensorType)
            {
                // Thermal sensors get the thermal image.
                case OpsFirePointSensorTypeEnum.Thermal:
                    image = OpsImages.OpsImages.FirePointThermalSensor;
                    break;
                // Smoke sensors are mapped to FirePointMechanicalSensor.
                case OpsFirePointSensorTypeEnum.Smoke:
                    image = OpsImages.OpsImages.FirePointMechanicalSensor;
                    break;
                // The stop and start hand-activation types share one image.
                case OpsFirePointSensorTypeEnum.HandActivationStop:
                case OpsFirePointSensorTypeEnum.HandActivationStart:
                    image = OpsImages.OpsImages.FirePointHandActivationSensor;
                    break;
                // Aspiration is mapped explicitly to the same image as the default.
                case OpsFirePointSensorTypeEnum.Aspiration:
                    image = OpsImages.OpsImages.FirePointSensor3;
                    break;
            }

            return image;
        }
    }

    public override List<IDbSpecificationObject> GetChildReportObjects(IMarkersFiltersInfo specFiltersInfo)
    {
        // Starts from the children the base class reports, then may append one item.
        var list = base.GetChildReportObjects(specFiltersInfo);
        // The sensor base is added only when all three checks pass. For example, if HasBase is
        // true but SensorBaseId matches no record, SensorBase is null and nothing is added.
        if(HasBase && SensorBase != null && specFiltersInfo.ShowObject(this))
            list.Add(SensorBase);

        return list;
    }

    #region Реализация интерфейса ILabeledObjectEx

    string ILabeledObjectEx.MarkVariantId
    {
        get
        {
            // Picks which mark setting labels this sensor. HandActivationStop yields
            // MARK_HAND_POINT_SENSOR, and HandActivationStart yields MARK_HAND_START_POINT_SENSOR.
            if(Db.FirePointSensorType == OpsFirePointSensorTypeEnum.HandActivationStop)
                return OpsSettingFields.MARK_HAND_POINT_SENSOR;
            if(Db.FirePointSensorType == OpsFirePointSensorTypeEnum.HandActivationStart)
                return OpsSettingFields.MARK_HAND_START_POINT_SENSOR;

            // Thermal, smoke, aspiration and any other type share the general point-sensor mark.
            return OpsSettingFields.MARK_POINT_SENSOR;
        }
    }

    #endregion

    #region Реализация интерфейса ICurrentProvider

    /// <summary>
    /// Explicit interface member reporting DutyCurrent, or 0 without a record.
    /// </summary>
    double ICurrentProvider.IstandBy => Db?.DutyCurrent ?? 0;

    /// <summary>
    /// Explicit interface member reporting FireCurrent, or 0 without a record.
    /// </summary>
    double ICurrentProvider.Ialarm => Db?.FireCurrent ?? 0;

    /// <summary>
    /// Defaults to true when there is no record, unlike IsBatterySupply.
    /// </summary>
    public bool IsTrainSupply => Db?.TrainSupply ?? true;

    public bool IsBatterySupply => Db?.IsBatterySupply ?? false;

    /// <summary>
    /// Mirrors IsBatterySupply, so battery supply and having batteries never differ.
    /// </summary>
    public bool HasBatteries => IsBatterySupply;

    #endregion

    #region Реализация интерфейса IBatteryCompartment

    /// <summary>
    /// Holds only the battery's id. The grid edits it through the DbOpsStorageBattery converter and
    /// editor, and the reset item clears it.
    /// </summary>
    [UgoProperty]
    [PropertyOrder(105)]
    [TypeConverter(typeof(DbIdConverter<DbOpsStorageBattery>))]
    [Property(Text = ObjectLibOpsLocalizationDictionary.Battery, Category = ObjectLibOpsLocalizationDictionary.OpsDeviceProperties, EditorType = typeof(DbIdEditorT<DbOpsStorageBattery>), HasResetMenuItem = true)]
    public int BatteryDbId { get; set; }

    public DbOpsStorageBattery Battery
    {
        // Resolved from BatteryDbId on every read. It is null when no object is found or the found
        // object is not a storage battery.
        get { return (Net.DatabaseObjects.GetDataObject(typeof(DbOpsStorageBattery), BatteryDbId))?.Object as DbOpsStorageBattery; }
    }

    [PropertyOrder(106)]
    [Property(Text = ObjectLibOpsLocalizationDictionary.BatteryCount, Category = ObjectLibOpsLocalizationDictionary.OpsDeviceProperties, EditorType = typeof(DbIdEditorT<DbOpsStorageBattery>), HasResetMenuItem = true)]
    public int BatteryCount
    {
        // Read from the sensor record, not from the selected Battery.
        get { return Db.BatteryCount; }
    }

    #endregion

    public double ZoneRadius { get; set; }

    public void SetZoneContour(IReadOnlyList<Point3d> sensorZoneContour) {}

    public void SetZoneVisibility(bool visible) {}

    /// <summary>
    /// Gives IBusDevice the untyped base record instead of the typed point-sensor Db.
    /// </summary>
    IDbObject SCS.IBusDevice.Db => base.Db;
} // class OpsFirePointSensorData
