using Prisarix.Data;
using Prisarix.OPS.Db.DbTables.BaseItems;
using Prisarix.OPS.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Reflection;
using System.Collections.Generic;

namespace Prisarix.OPS.Db.DbTables.DbObjects;

/// <summary>
/// Catalogue record of a commutation device (switch, branch, train splitter).
/// </summary>
[DataType(Name = "DbOpsCommutationDevice", Text = ObjectLibOpsLocalizationDictionary.CommutationDevice)]
[ItemSerializable]
public class DbOpsCommutationDevice : DbOpsDevice
{
    /// <summary>
    /// The empty record of this table, shared by every instance; DbEmptyObjectManager sets it.
    /// </summary>
    public static IDbObject EmptyObjRef { get; private set; }

    public override void SetEmptyObject(IDbObject emptyObject) => EmptyObjRef = emptyObject;
}
