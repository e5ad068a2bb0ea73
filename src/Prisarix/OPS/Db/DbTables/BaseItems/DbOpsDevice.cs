using System.Collections.Generic;
using Prisarix.Data;
using Prisarix.OPS.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Reflection;
using System.Linq;
using Prisarix.OPS.Db.DbTables.DbOpsLinks;
using Prisarix.OPS.Db.Interfaces;
using Prisarix.CAE.Db.DbDevice;
using Prisarix.CAE.Model.Localization;
using Prisarix.Data.DbObjects;
using Prisarix.Data.ExcelImpoter;
using Prisarix.ObjectLib.WireCommon.Db.DbScs.Links;

namespace Prisarix.OPS.Db.DbTables.BaseItems;

/// <summary>
/// Base catalogue record of an alarm-system device: name, documents, sizes and the supply figures every
/// device has. The trains (slot sockets) of the device are its DbOpsTrainKitItem children, so the
/// record is a contact train provider: the catalogue's add-connection menu adds them.
/// </summary>
[ItemSerializable]
public abstract class DbOpsDevice : DbContactTrainProvider, IDbOpsDevice, IDeviceType, IDbDwgSchemaListObject
{
    private string _dbName = string.Empty;

    /// <summary>
    /// Name of the device; the tree shows it as the caption.
    /// </summary>
    [DataFieldPrimitive(Name = "Name", Text = PlatformLocalizationDictionary.Name, Category = PlatformLocalizationDictionary.General, Main = true)]
    [PropertyOrder(100)]
    public override string DbName
    {
        get => _dbName;
        set
        {
            _dbName = value ?? string.Empty;
            Text = _dbName;
        }
    }

    /// <summary>
    /// Description of the device.
    /// </summary>
    [DataFieldPrimitive(Name = "DbDescription", Text = PlatformLocalizationDictionary.Description, Category = PlatformLocalizationDictionary.General)]
    [PropertyOrder(101)]
    public string DbDescription { get; set; } = string.Empty;

    /// <summary>
    /// Text the specification shows for the device; when empty the description or the name is shown.
    /// </summary>
    [DataFieldPrimitive(Name = "DbSpecDescription", Text = PlatformLocalizationDictionary.SpecDescription, Category = PlatformLocalizationDictionary.General)]
    [PropertyOrder(102)]
    public string DbSpecDescription { get; set; } = string.Empty;

    /// <summary>
    /// Normative document (standard, technical conditions) the device is made to.
    /// </summary>
    [DataFieldPrimitive(Name = "DbDocument", Text = PlatformLocalizationDictionary.DbDocument, Category = PlatformLocalizationDictionary.General)]
    [PropertyOrder(103)]
    public string DbDocument { get; set; } = string.Empty;

    /// <summary>
    /// Width of the device, mm.
    /// </summary>
    [DataFieldPrimitive(Name = "DbWidth", Text = PlatformLocalizationDictionary.Width, Category = PlatformLocalizationDictionary.General)]
    [PropertyOrder(104)]
    public double DbWidth { get; set; }

    /// <summary>
    /// Height of the device, mm.
    /// </summary>
    [DataFieldPrimitive(Name = "DbHeight", Text = PlatformLocalizationDictionary.Height, Category = PlatformLocalizationDictionary.General)]
    [PropertyOrder(105)]
    public double DbHeight { get; set; }

    /// <summary>
    /// Depth of the device, mm.
    /// </summary>
    [DataFieldPrimitive(Name = "DbDepth", Text = PlatformLocalizationDictionary.Depth, Category = PlatformLocalizationDictionary.General)]
    [PropertyOrder(106)]
    public double DbDepth { get; set; }

    /// <summary>
    /// Maker (supplier) of the device.
    /// </summary>
    [DataFieldPrimitive(Name = "Manufacturer", Text = PlatformLocalizationDictionary.Supplier, Category = PlatformLocalizationDictionary.General)]
    [PropertyOrder(118)]
    public string Manufacturer { get; set; } = string.Empty;

    /// <summary>
    /// Current the device draws on duty, mA.
    /// </summary>
    [DataFieldPrimitive(Name = "DutyCurrent", Category = PlatformLocalizationDictionary.General)]
    [PropertyOrder(107)]
    public double DutyCurrent { get; set; }

    /// <summary>
    /// Current the device draws in alarm, mA.
    /// </summary>
    [DataFieldPrimitive(Name = "FireCurrent", Category = PlatformLocalizationDictionary.General)]
    [PropertyOrder(108)]
    public double FireCurrent { get; set; }

    /// <summary>
    /// True when the device is fed from the train (loop) it is connected to.
    /// </summary>
    [DataFieldPrimitive(Name = "TrainSupply", Category = PlatformLocalizationDictionary.General)]
    [PropertyOrder(109)]
    public bool TrainSupply { get; set; } = true;

    /// <summary>
    /// True when the device runs on its own batteries.
    /// </summary>
    [DataFieldPrimitive(Name = "IsBatterySupply", Category = PlatformLocalizationDictionary.General)]
    [PropertyOrder(110)]
    public bool IsBatterySupply { get; set; }

    /// <summary>
    /// Number of batteries the device holds.
    /// </summary>
    [DataFieldPrimitive(Name = "BatteryCount", Text = ObjectLibOpsLocalizationDictionary.BatteryCount, Category = PlatformLocalizationDictionary.General)]
    [PropertyOrder(111)]
    public int BatteryCount { get; set; }

    /// <summary>
    /// True when the device is fed over Ethernet (PoE).
    /// </summary>
    [DataFieldPrimitive(Name = "IsPoE", Category = PlatformLocalizationDictionary.General)]
    [PropertyOrder(112)]
    public bool IsPoE { get; set; }

    /// <summary>
    /// Power the device takes over Ethernet (PoE), W.
    /// </summary>
    [DataFieldPrimitive(Name = "PoePower", Category = PlatformLocalizationDictionary.General)]
    [PropertyOrder(113)]
    public double PoePower { get; set; }

    /// <summary>
    /// True when the device works on its own, without a control panel.
    /// </summary>
    [DataFieldPrimitive(Name = "IsStandAloneMode", Category = PlatformLocalizationDictionary.General)]
    [PropertyOrder(114)]
    public bool IsStandAloneMode { get; set; }

    /// <summary>
    /// True when the device has a built-in short-circuit isolator.
    /// </summary>
    [DataFieldPrimitive(Name = "HasKzIsolationDevice", Category = PlatformLocalizationDictionary.General)]
    [PropertyOrder(115)]
    public bool HasKzIsolationDevice { get; set; }

    /// <summary>
    /// Id of the device type record (<see cref="DbOpsDeviceType"/>) that decides which loops the device
    /// may be connected to; 0 when the device has no type.
    /// </summary>
    [DataFieldPrimitive(Name = "DeviceTypeId", Text = ObjectLibOpsLocalizationDictionary.DeviceType_Name, Category = PlatformLocalizationDictionary.General)]
    [PropertyOrder(116)]
    public int DeviceTypeId { get; set; }

    /// <summary>
    /// The device type record read from the active catalogue; null without a type or catalogue.
    /// </summary>
    DbOpsDeviceType IDeviceType.DeviceType =>
        DeviceTypeId == 0 ? null : DbOpsDeviceType.GetAllTypes().FirstOrDefault(deviceType => deviceType.DbId == DeviceTypeId);

    /// <summary>
    /// Specification text: the specification description, else the description, else the name. Null and
    /// empty both count as missing.
    /// </summary>
    public string DbSpecDescriptionOrDbDescriptionOrDbName =>
        !string.IsNullOrEmpty(DbSpecDescription) ? DbSpecDescription : !string.IsNullOrEmpty(DbDescription) ? DbDescription : DbName;

    /// <summary>
    /// DWG schemas of the device that can be shown on the plan; empty when none are attached.
    /// </summary>
    [DataFieldList(Text = CaeModelLocalizationDictionary.DwgFilesForSpecificationC,
        TypeConverter = typeof(DbDwgFilesProvider),
        Category = CaeModelLocalizationDictionary.DwgS)]
    [CustomExcelImportStrategy(typeof(DwgFilesImportStrategy))]
    [PropertyOrder(117)]
    public List<DbDwgFiles> DbDwgSchemaList { get; set; } = new();

    public override string ToString() => DbName;
}
