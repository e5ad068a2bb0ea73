using Prisarix.Data;
using Prisarix.OPS.Db.DbTables.BaseItems;
using Prisarix.OPS.Db.Enums;
using Prisarix.OPS.Db.Interfaces;
using Prisarix.OPS.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Reflection;
using System.Collections.Generic;

namespace Prisarix.OPS.Db.DbTables.DbAnnunciators;

/// <summary>
/// Catalogue record of a linear fire detector (a sender and a receiver facing each other).
/// </summary>
[DataType(Name = "DbOpsFireLinearSensor", Text = ObjectLibOpsLocalizationDictionary.LinearHeatDetectors)]
[ItemSerializable]
public class DbOpsFireLinearSensor : DbOpsFireSensor, IDbOpsFireLinearSensor
{
    /// <summary>
    /// The empty record of this table, shared by every instance; DbEmptyObjectManager sets it.
    /// </summary>
    public static IDbObject EmptyObjRef { get; private set; }

    public override void SetEmptyObject(IDbObject emptyObject) => EmptyObjRef = emptyObject;

    /// <summary>
    /// Kind of linear detector.
    /// </summary>
    [DataFieldPrimitive(Name = "FireSensorType", Category = PlatformLocalizationDictionary.General)]
    [PropertyOrder(200)]
    public OpsFireLinearSensorTypeEnum FireSensorType { get; set; }

    /// <summary>
    /// Largest distance between the sender and the receiver, m.
    /// </summary>
    [DataFieldPrimitive(Name = "DbDistanceSenderReceiver", Category = PlatformLocalizationDictionary.General)]
    [PropertyOrder(201)]
    public double DbDistanceSenderReceiver { get; set; }
}
