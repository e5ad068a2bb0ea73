using Prisarix.Data;
using Prisarix.OPS.Db.DbTables.BaseItems;
using Prisarix.OPS.Db.Interfaces;
using Prisarix.OPS.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Reflection;
using System.Collections.Generic;

namespace Prisarix.OPS.Db.DbTables.DbDevices;

/// <summary>
/// Catalogue record of a short-circuit protection device (isolator) of a train.
/// </summary>
[DataType(Name = "DbOpsShortCircuitProtectionDevice", Text = ObjectLibOpsLocalizationDictionary.OpsShortCircuitDevice)]
[ItemSerializable]
public class DbOpsShortCircuitProtectionDevice : DbOpsDevice, IMultipleAddressDevice
{
    /// <summary>
    /// The empty record of this table, shared by every instance; DbEmptyObjectManager sets it.
    /// </summary>
    public static IDbObject EmptyObjRef { get; private set; }

    public override void SetEmptyObject(IDbObject emptyObject) => EmptyObjRef = emptyObject;

    /// <summary>
    /// Number of train addresses the device takes; zero for a device without an address.
    /// </summary>
    [DataFieldPrimitive(Name = "UsedAddressCount", Category = PlatformLocalizationDictionary.General)]
    [PropertyOrder(200)]
    public int UsedAddressCount { get; set; }
}
