/*
 * Base fire sensor type that point sensors build on. It reads its flags from a DbOpsFireSensor
 * record, turns a percentage setting into the Zip multiplier and resolves the sensor base chosen
 * by SensorBaseId from the net's database objects. HasBase and SensorBase can only be read in
 * effect, since their setters do nothing.
 */
using System.ComponentModel;
using Prisarix.Acad;
using Prisarix.Acad.Objects;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Model.Markers;
using Prisarix.Data;
using Prisarix.Data.UI;
using Prisarix.Kit.Reflection;
using Prisarix.OPS.Attributes;
using Prisarix.OPS.Db.DbTables.DbAnnunciators;
using Prisarix.OPS.Db.DbTables.DbDevices;
using Prisarix.OPS.Db.Enums;
using Prisarix.OPS.Impl.PropertyVisible;
using Prisarix.OPS.Interfaces;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Interfaces.OpsDeviceShells.FireAlarm;
using Prisarix.OPS.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.SCS;

namespace Prisarix.OPS.Impl.Devices.FireAlarm;

public class OpsFireSensor : OpsAnnunciator, IOpsFireSensor
{
    public const int Version = 21;
    public string FireZoneName { get; set; } = string.Empty;

    public OpsFireSensor(IAcadNet net) : base(net)
    {
    }

    /// <summary>
    /// Null when the record is of another type; HasBase reads it directly and so needs such a
    /// record.
    /// </summary>
    public new DbOpsFireSensor Db => DbRef as DbOpsFireSensor;

    public double Zip
    {
        // The getter turns the stored percentage into a multiplier, e.g. 15 gives 1.15, while the
        // setter writes the given value into the setting as is.
        get => 1 + OpsSettingFields.ZipStaticFireSensor / 100.0;
        set => OpsSettingFields.ZipStaticFireSensor = value;
    }

    public override string Category => ObjectLibOpsLocalizationDictionary.P_FIRE_SENSOR_CATEGORY.GetLocalizedString();
        
    public OpsNotifierSystemTypeEnum FireSecuritySystemType => OpsNotifierSystemTypeEnum.ExternalFireAlarmSystem;

    /// <summary>
    /// False when the record is missing or is not an annunciator record.
    /// </summary>
    public bool HasKzDevice => (Db as DbOpsAnnunciator)?.HasKzIsolationDevice ?? false;

    /// <summary>
    /// Point sensors override this to exclude the Handpoint type.
    /// </summary>
    public virtual bool KzChainAllowed => true;

    [PropertyOrder(212)]
    [Property(Visible = false, Category = PlatformLocalizationDictionary.C_DEFAULT,
        Text = ObjectLibOpsLocalizationDictionary.PI_BASEMENT_ISSET, Name = nameof(HasBase))]
    public bool HasBase
    {
        get => Db.HasBase;
        // Assignments are ignored; the value always comes from the record.
        set { }
    }

    [UgoProperty, PropertyOrder(102)]
    [Property(Name = nameof(SensorBase),
        Text = ObjectLibOpsLocalizationDictionary.P_SENSOR_BASE,
        Category = PlatformLocalizationDictionary.C_NETWORK_ID,
        EditorType = typeof(DbIdEditorT<DbOpsFireSensorBase>))]
    [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.FirePointSensorHasBase))]
    [TypeConverter(typeof(DbIdConverter<DbOpsFireSensorBase>))]
    public int SensorBaseId { get; set; }

    public DbOpsFireSensorBase SensorBase
    {
        // Null when no fire sensor base record matches SensorBaseId.
        get => Net.DatabaseObjects.GetDataObject(typeof(DbOpsFireSensorBase), SensorBaseId)?.Object as DbOpsFireSensorBase;
        set { }
    }

    #region ExplicitInterfaceImplementations

    string IOpsDevice.ObjectLabel
    {
        get => base.ObjectLabel;
        set => base.ObjectLabel = value;
    }

    IDbObject IBusDevice.Db => base.Db;

    #endregion
}
