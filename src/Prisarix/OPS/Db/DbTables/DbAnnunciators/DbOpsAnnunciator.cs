using Prisarix.Data;
using Prisarix.OPS.Db.DbTables.BaseItems;
using Prisarix.OPS.Db.Enums;
using Prisarix.OPS.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Reflection;
using System.Collections.Generic;
using Prisarix.OPS.Db.Interfaces;

namespace Prisarix.OPS.Db.DbTables.DbAnnunciators;

/// <summary>
/// Catalogue record of a detector (annunciator) and how it is addressed on its train.
/// </summary>
[DataType(Name = "DbOpsAnnunciator", Text = ObjectLibOpsLocalizationDictionary.OpsAnnunciator)]
[ItemSerializable]
public class DbOpsAnnunciator : DbOpsDevice, IAddressDevice
{
    /// <summary>
    /// The empty record of this table, shared by every instance; DbEmptyObjectManager sets it.
    /// </summary>
    public static IDbObject EmptyObjRef { get; private set; }

    public override void SetEmptyObject(IDbObject emptyObject) => EmptyObjRef = emptyObject;

    /// <summary>
    /// How the detector is addressed on its train.
    /// </summary>
    [DataFieldPrimitive(Name = "AddressType", Category = PlatformLocalizationDictionary.General)]
    [PropertyOrder(200)]
    public OpsAddressAnnunciatorTypeEnum AddressType { get; set; }

    /// <summary>
    /// Number of train addresses the detector takes; an addressed detector takes at least one.
    /// </summary>
    [DataFieldPrimitive(Name = "UsedAddressCount", Category = PlatformLocalizationDictionary.General)]
    [PropertyOrder(201)]
    public int UsedAddressCount { get; set; } = 1;
}
