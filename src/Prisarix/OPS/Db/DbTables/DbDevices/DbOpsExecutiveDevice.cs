using Prisarix.Data;
using Prisarix.OPS.Db.DbTables.BaseItems;
using Prisarix.OPS.Db.Enums;
using Prisarix.OPS.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Reflection;
using System.Collections.Generic;

namespace Prisarix.OPS.Db.DbTables.DbDevices;

/// <summary>
/// Catalogue record of an executive device that the alarm system drives (valve, door closer, lock and so on).
/// </summary>
[DataType(Name = "DbOpsExecutiveDevice", Text = ObjectLibOpsLocalizationDictionary.ExecutiveDevice)]
[ItemSerializable]
public class DbOpsExecutiveDevice : DbOpsDevice
{
    /// <summary>
    /// The empty record of this table, shared by every instance; DbEmptyObjectManager sets it.
    /// </summary>
    public static IDbObject EmptyObjRef { get; private set; }

    public override void SetEmptyObject(IDbObject emptyObject) => EmptyObjRef = emptyObject;

    /// <summary>
    /// Kind of executive device.
    /// </summary>
    [DataFieldPrimitive(Name = "ExecDevType", Category = PlatformLocalizationDictionary.General)]
    [PropertyOrder(200)]
    public OpsExecutiveDeviceTypeEnum ExecDevType { get; set; }

    /// <summary>
    /// Whether the device is driven by the supply (active) or works without it (passive); the supply
    /// check leaves passive door closers out.
    /// </summary>
    [DataFieldPrimitive(Name = "OperationType", Category = PlatformLocalizationDictionary.General)]
    [PropertyOrder(201)]
    public OpsDeviceOperationType OperationType { get; set; }
}
