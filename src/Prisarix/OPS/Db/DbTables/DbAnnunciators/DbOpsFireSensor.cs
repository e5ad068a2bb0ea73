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
/// Catalogue record of a fire detector.
/// </summary>
[DataType(Name = "DbOpsFireSensor", Text = ObjectLibOpsLocalizationDictionary.OpsFireAnnunciator)]
[ItemSerializable]
public class DbOpsFireSensor : DbOpsAnnunciator
{
    /// <summary>
    /// The empty record of this table, shared by every instance; DbEmptyObjectManager sets it.
    /// </summary>
    public static IDbObject EmptyObjRef { get; private set; }

    public override void SetEmptyObject(IDbObject emptyObject) => EmptyObjRef = emptyObject;

    /// <summary>
    /// True when the detector is mounted on a separate base.
    /// </summary>
    [DataFieldPrimitive(Name = "HasBase", Category = PlatformLocalizationDictionary.General)]
    [PropertyOrder(200)]
    public bool HasBase { get; set; }
}
