using Prisarix.Data;
using Prisarix.OPS.Db.DbTables.BaseItems;
using Prisarix.OPS.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Reflection;
using System.Collections.Generic;

namespace Prisarix.OPS.Db.DbTables.VideoSurveillance;

/// <summary>
/// Catalogue record of a camera lens and its focal range.
/// </summary>
[DataType(Name = "DbOpsObjectiveLens", Text = ObjectLibOpsLocalizationDictionary.ObjectiveLens)]
[ItemSerializable]
public class DbOpsObjectiveLens : DbOpsDevice
{
    /// <summary>
    /// The empty record of this table, shared by every instance; DbEmptyObjectManager sets it.
    /// </summary>
    public static IDbObject EmptyObjRef { get; private set; }

    public override void SetEmptyObject(IDbObject emptyObject) => EmptyObjRef = emptyObject;

    /// <summary>
    /// Shortest focal distance, mm.
    /// </summary>
    [DataFieldPrimitive(Name = "MinFocalDistance", Category = PlatformLocalizationDictionary.General)]
    [PropertyOrder(200)]
    public double MinFocalDistance { get; set; }

    /// <summary>
    /// Longest focal distance, mm.
    /// </summary>
    [DataFieldPrimitive(Name = "MaxFocalDistance", Category = PlatformLocalizationDictionary.General)]
    [PropertyOrder(201)]
    public double MaxFocalDistance { get; set; }
}
