using Prisarix.Data;
using Prisarix.OPS.Db.DbTables.BaseItems;
using Prisarix.OPS.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Reflection;
using System.Collections.Generic;

namespace Prisarix.OPS.Db.DbTables.DbDevices;

/// <summary>
/// Catalogue record of a storage battery that a reserve power supply or a device holds.
/// </summary>
[DataType(Name = "DbOpsStorageBattery", Text = ObjectLibOpsLocalizationDictionary.StorageBattery)]
[ItemSerializable]
public class DbOpsStorageBattery : DbOpsDevice
{
    /// <summary>
    /// The empty record of this table, shared by every instance; DbEmptyObjectManager sets it.
    /// </summary>
    public static IDbObject EmptyObjRef { get; private set; }

    public override void SetEmptyObject(IDbObject emptyObject) => EmptyObjRef = emptyObject;

    /// <summary>
    /// Capacity of the battery, A*h.
    /// </summary>
    [DataFieldPrimitive(Name = "Capacity", Text = ObjectLibOpsLocalizationDictionary.Capacity, Category = PlatformLocalizationDictionary.General)]
    [PropertyOrder(200)]
    public double Capacity { get; set; }
}
