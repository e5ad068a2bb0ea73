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
/// Catalogue record of a control and operation device (control module, actuating device, PoE switch).
/// </summary>
[DataType(Name = "DbOpsControlAndOperationDevice", Text = ObjectLibOpsLocalizationDictionary.ControlAndOperationDevice)]
[ItemSerializable]
public class DbOpsControlAndOperationDevice : DbOpsControlDevice
{
    /// <summary>
    /// The empty record of this table, shared by every instance; DbEmptyObjectManager sets it.
    /// </summary>
    public static IDbObject EmptyObjRef { get; private set; }

    public override void SetEmptyObject(IDbObject emptyObject) => EmptyObjRef = emptyObject;

    /// <summary>
    /// Kind of control and operation device.
    /// </summary>
    [DataFieldPrimitive(Name = "DbControlAndOperationDeviceType", Category = PlatformLocalizationDictionary.General)]
    [PropertyOrder(200)]
    public OpsControlAndOperationDeviceTypeEnum DbControlAndOperationDeviceType { get; set; }
}
