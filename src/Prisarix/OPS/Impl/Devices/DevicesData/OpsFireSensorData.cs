/*
 * Base data for fire sensors, layered over OpsAnnunciatorData. It adds a fire-zone name, the
 * shared Zip coefficient, the short-circuit isolation flag and selection of a sensor base. Db
 * casts DbRef to DbOpsFireSensor. HasBase reads the record directly, while HasKzDevice falls back
 * to false when there is no record. SensorBase is resolved from SensorBaseId through the net's
 * database objects, and the property grid edits that id.
 */
using Prisarix.Acad;
using Prisarix.Acad.Objects;
using Prisarix.CAE.Db;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Model.Markers;
using Prisarix.Data;
using Prisarix.Data.UI;
using Prisarix.Kit.Reflection;
using Prisarix.OPS.Db.DbTables.DbAnnunciators;
using Prisarix.OPS.Db.DbTables.DbDevices;
using Prisarix.OPS.Db.Enums;
using Prisarix.OPS.Enums;
using Prisarix.OPS.Impl.Devices.FireAlarm;
using static Prisarix.OPS.Impl.PropertyVisible.PropertyVisible;
using Prisarix.OPS.Interfaces.OpsDeviceShells.FireAlarm;
using Prisarix.OPS.Localization;
using Prisarix.OPS.Static;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using System.ComponentModel;
using Prisarix.OPS.Impl.PropertyVisible;

namespace Prisarix.OPS.Impl.Devices.DevicesData;

public class OpsFireSensorData : OpsAnnunciatorData, IOpsFireSensor
{
    /// <summary>
    /// The record typed as IOpsDevice declares it; the Db of this class hides the inherited ones, so the
    /// interface member is implemented explicitly.
    /// </summary>
    global::Prisarix.OPS.Db.DbTables.BaseItems.DbOpsDevice global::Prisarix.OPS.Interfaces.OpsDeviceShells.IOpsDevice.Db => Db as global::Prisarix.OPS.Db.DbTables.BaseItems.DbOpsDevice;

    /// <summary>
    /// Used by derived classes only through their own Version constants, which shadow this one.
    /// </summary>
    public const int Version = 4;

    public OpsFireSensorData(IAcadNet net) : base(net) { }

    /// <summary>
    /// Starts as an empty string, so a new sensor never reports a null zone name.
    /// </summary>
    public string FireZoneName { get; set; } = string.Empty;

    public new DbOpsFireSensor Db => DbRef as DbOpsFireSensor;

    public double Zip
    {
        // Reads a value shared by all sensors through OpsSettingFields, so setting Zip on one
        // sensor changes every sensor. The getter turns a stored 20 into 1.2.
        get { return 1 + OpsSettingFields.ZipStaticFireSensor / 100; }
        set { OpsSettingFields.ZipStaticFireSensor = value; }
    }

    public override object SelectUgoOpsDeviceData() { return GetUgoName(typeof(OpsFireSensor)); }

    public string Category => LocalizationManagerExtension.GetLocalizedString(ObjectLibOpsLocalizationDictionary.OpsFireAnnunciator);

    /// <summary>
    /// Always None for every fire sensor.
    /// </summary>
    public OpsNotifierSystemTypeEnum FireSecuritySystemType => OpsNotifierSystemTypeEnum.None;

    public bool HasKzDevice => Db?.HasKzIsolationDevice ?? false;

    /// <summary>
    /// Virtual so that subclasses can restrict the chain. The point sensor does so for its stop
    /// type.
    /// </summary>
    public virtual bool KzChainAllowed => true;

    #region Реализация интерфейса IOpsFireSensor

    [PropertyOrder(212)]
    [Property(Text = ObjectLibOpsLocalizationDictionary.ConnectToFireSensorBase, Name = nameof(HasBase), Category = PlatformLocalizationDictionary.View, Visible = false)]
    public bool HasBase
    {
        // Taken from the record and hidden in the grid. The setter ignores the value it is given.
        get { return Db.HasBase; }
        set { }
    }

    /// <summary>
    /// Shown in the grid under the name SensorBase, and the FirePointSensorHasBase filter decides
    /// when it is visible.
    /// </summary>
    [UgoProperty]
    [PropertyOrder(102)]
    [TypeConverter(typeof(DbIdConverter<DbOpsFireSensorBase>))]
    [DynamicPropertyFilter(typeof(FirePointSensorHasBase))]
    [Property(Name = nameof(SensorBase), Text = ObjectLibOpsLocalizationDictionary.FireSensorBase, Category = PlatformLocalizationDictionary.General, EditorType = typeof(DbIdEditorT<DbOpsFireSensorBase>))]

    public int SensorBaseId { get; set; }

    public DbOpsFireSensorBase SensorBase
    {
        // Yields null when the id matches nothing or the found object is not a
        // DbOpsFireSensorBase.
        get { return (Net.DatabaseObjects.GetDataObject(typeof(DbOpsFireSensorBase), SensorBaseId))?.Object as DbOpsFireSensorBase; }
        set { }
    }

    #endregion Реализация интерфейса IOpsFireSensor

    /// <summary>
    /// Gives IBusDevice the untyped base record rather than the typed fire-sensor Db.
    /// </summary>
    IDbObject SCS.IBusDevice.Db => base.Db;
} // class OpsFireSensorData
