using Prisarix.Data;
using Prisarix.OPS.Db.DbTables.BaseItems;
using Prisarix.OPS.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Reflection;
using System.Collections.Generic;

namespace Prisarix.OPS.Db.DbTables.DbObjects;

/// <summary>
/// Catalogue record of a junction box that trains of the alarm system pass through.
/// </summary>
[DataType(Name = "DbOpsBox", Text = ObjectLibOpsLocalizationDictionary.Box)]
[ItemSerializable]
public class DbOpsBox : DbOpsDevice
{
    /// <summary>
    /// The empty record of this table, shared by every instance; DbEmptyObjectManager sets it.
    /// </summary>
    public static IDbObject EmptyObjRef { get; private set; }

    public override void SetEmptyObject(IDbObject emptyObject) => EmptyObjRef = emptyObject;

    /// <summary>
    /// Number of contact pairs of the box; zero or less means not given.
    /// </summary>
    [DataFieldPrimitive(Name = "ContactPairCount", Category = PlatformLocalizationDictionary.General)]
    [PropertyOrder(200)]
    public int ContactPairCount { get; set; }
}
