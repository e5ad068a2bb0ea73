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
/// Catalogue record of a point fire detector or manual call point.
/// </summary>
[DataType(Name = "DbOpsFirePointSensor", Text = ObjectLibOpsLocalizationDictionary.OpsFirePointSensor)]
[ItemSerializable]
public class DbOpsFirePointSensor : DbOpsFireSensor, IDbOpsFirePointSensor
{
    /// <summary>
    /// The empty record of this table, shared by every instance; DbEmptyObjectManager sets it.
    /// </summary>
    public static IDbObject EmptyObjRef { get; private set; }

    public override void SetEmptyObject(IDbObject emptyObject) => EmptyObjRef = emptyObject;

    /// <summary>
    /// Kind of point detector.
    /// </summary>
    [DataFieldPrimitive(Name = "FirePointSensorType", Category = PlatformLocalizationDictionary.General)]
    [PropertyOrder(200)]
    public OpsFirePointSensorTypeEnum FirePointSensorType { get; set; }

    /// <summary>
    /// True when the detector protects a zone that is drawn on the plan.
    /// </summary>
    [DataFieldPrimitive(Name = "IsHaveProtectionZone", Category = PlatformLocalizationDictionary.General)]
    [PropertyOrder(201)]
    public bool IsHaveProtectionZone { get; set; } = true;
}
