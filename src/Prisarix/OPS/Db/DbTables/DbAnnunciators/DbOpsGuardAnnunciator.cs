using Prisarix.Data;
using Prisarix.OPS.Db.DbTables.BaseItems;
using Prisarix.OPS.Db.Enums;
using Prisarix.OPS.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Reflection;
using System.Collections.Generic;

namespace Prisarix.OPS.Db.DbTables.DbAnnunciators;

/// <summary>
/// Catalogue record of a security detector.
/// </summary>
[DataType(Name = "DbOpsGuardAnnunciator", Text = ObjectLibOpsLocalizationDictionary.OpsGuardAnnunciator)]
[ItemSerializable]
public class DbOpsGuardAnnunciator : DbOpsAnnunciator
{
    /// <summary>
    /// The empty record of this table, shared by every instance; DbEmptyObjectManager sets it.
    /// </summary>
    public static IDbObject EmptyObjRef { get; private set; }

    public override void SetEmptyObject(IDbObject emptyObject) => EmptyObjRef = emptyObject;

    /// <summary>
    /// Kind of security detector.
    /// </summary>
    [DataFieldPrimitive(Name = "AnnunciatorType", Category = PlatformLocalizationDictionary.General)]
    [PropertyOrder(200)]
    public OpsGuardAnnunciatorEnum AnnunciatorType { get; set; }
}
