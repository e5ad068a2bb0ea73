using Prisarix.Data;
using Prisarix.OPS.Db.DbTables.BaseItems;
using Prisarix.OPS.Db.Enums;
using Prisarix.OPS.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Reflection;
using System.Collections.Generic;
using Prisarix.OPS.Db.Interfaces;

namespace Prisarix.OPS.Db.DbTables.DbDevices;

/// <summary>
/// Catalogue record of an access control device (reader, exit button and so on).
/// </summary>
[DataType(Name = "DbOpsSystemControlAccessDevice", Text = ObjectLibOpsLocalizationDictionary.SystemControlAccessDevice)]
[ItemSerializable]
public class DbOpsSystemControlAccessDevice : DbOpsDevice, IShellable
{
    /// <summary>
    /// The empty record of this table, shared by every instance; DbEmptyObjectManager sets it.
    /// </summary>
    public static IDbObject EmptyObjRef { get; private set; }

    public override void SetEmptyObject(IDbObject emptyObject) => EmptyObjRef = emptyObject;

    /// <summary>
    /// Kind of access control device.
    /// </summary>
    [DataFieldPrimitive(Name = "DbScaType", Category = PlatformLocalizationDictionary.General)]
    [PropertyOrder(200)]
    public OpsScaTypeEnum DbScaType { get; set; }

    /// <summary>
    /// Kind of the device written by hand when DbScaType is Other.
    /// </summary>
    [DataFieldPrimitive(Name = "DbOtherScaType", Category = PlatformLocalizationDictionary.General)]
    [PropertyOrder(201)]
    public string DbOtherScaType { get; set; } = string.Empty;
}
