using Prisarix.Data;
using Prisarix.OPS.Db.DbTables.BaseItems;
using Prisarix.OPS.Db.Enums;
using Prisarix.OPS.Localization;
using Prisarix.ObjectLib.WireCommon.Db.DbScs.Panels;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Reflection;
using System.Collections.Generic;

namespace Prisarix.OPS.Db.DbTables.DbDevices;

/// <summary>
/// Catalogue record of a controller (control panel of a system): its kind, the slots it offers, the
/// blocks that draw it and whether it feeds consumers over Ethernet.
/// </summary>
[DataType(Name = "DbOpsController", Text = ObjectLibOpsLocalizationDictionary.Controller)]
[ItemSerializable]
public class DbOpsController : DbOpsControlDevice
{
    /// <summary>
    /// The empty record of this table, shared by every instance; DbEmptyObjectManager sets it.
    /// </summary>
    public static IDbObject EmptyObjRef { get; private set; }

    public override void SetEmptyObject(IDbObject emptyObject) => EmptyObjRef = emptyObject;

    /// <summary>
    /// Kind of controller.
    /// </summary>
    [DataFieldPrimitive(Name = "DbControllerType", Category = PlatformLocalizationDictionary.General)]
    [PropertyOrder(200)]
    public OpsControllerTypeEnum DbControllerType { get; set; }

    /// <summary>
    /// Number of module slots of the controller.
    /// </summary>
    [DataFieldPrimitive(Name = "SlotSize", Category = PlatformLocalizationDictionary.General)]
    [PropertyOrder(201)]
    public int SlotSize { get; set; }

    /// <summary>
    /// File of the block that draws the front of the controller.
    /// </summary>
    [DataFieldPrimitive(Name = "BlockFileName", Category = PlatformLocalizationDictionary.General)]
    [PropertyOrder(202)]
    public string BlockFileName { get; set; } = string.Empty;

    /// <summary>
    /// Name of the block that draws the front of the controller.
    /// </summary>
    [DataFieldPrimitive(Name = "BlockName", Category = PlatformLocalizationDictionary.General)]
    [PropertyOrder(203)]
    public string BlockName { get; set; } = string.Empty;

    /// <summary>
    /// File of the block that draws the back of the controller.
    /// </summary>
    [DataFieldPrimitive(Name = "BackBlockFileName", Category = PlatformLocalizationDictionary.General)]
    [PropertyOrder(204)]
    public string BackBlockFileName { get; set; } = string.Empty;

    /// <summary>
    /// Name of the block that draws the back of the controller.
    /// </summary>
    [DataFieldPrimitive(Name = "BackBlockName", Category = PlatformLocalizationDictionary.General)]
    [PropertyOrder(205)]
    public string BackBlockName { get; set; } = string.Empty;

    /// <summary>
    /// True when the controller can feed consumers over Ethernet (PoE).
    /// </summary>
    [DataFieldPrimitive(Name = "IsPoeAvailable", Category = PlatformLocalizationDictionary.General)]
    [PropertyOrder(206)]
    public bool IsPoeAvailable { get; set; }

    /// <summary>
    /// True when the controller itself is fed over Ethernet (PoE).
    /// </summary>
    [DataFieldPrimitive(Name = "IsConsumerPoE", Category = PlatformLocalizationDictionary.General)]
    [PropertyOrder(207)]
    public bool IsConsumerPoE { get; set; }

    /// <summary>
    /// Power the controller takes over Ethernet (PoE), W.
    /// </summary>
    [DataFieldPrimitive(Name = "ConsumerPoePower", Category = PlatformLocalizationDictionary.General)]
    [PropertyOrder(208)]
    public double ConsumerPoePower { get; set; }

    /// <summary>
    /// How the controller is installed (desktop, stand, on a wall stand).
    /// </summary>
    [DataFieldPrimitive(Name = "InstallationType", Category = PlatformLocalizationDictionary.General)]
    [PropertyOrder(209)]
    public DeviceInstallationType InstallationType { get; set; }

    /// <summary>
    /// Name of the controller; the same as DbName.
    /// </summary>
    public string Name => DbName;

    /// <summary>
    /// Description of the controller; the same as DbDescription.
    /// </summary>
    public string Description => DbDescription;

    /// <summary>
    /// Depth of the controller, mm; the same as DbDepth.
    /// </summary>
    public double Depth => DbDepth;
}
