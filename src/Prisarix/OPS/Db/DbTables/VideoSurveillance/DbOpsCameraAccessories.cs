using Prisarix.Data;
using Prisarix.OPS.Db.DbTables.BaseItems;
using Prisarix.OPS.Db.Enums;
using Prisarix.OPS.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Reflection;
using System.Collections.Generic;

namespace Prisarix.OPS.Db.DbTables.VideoSurveillance;

/// <summary>
/// Catalogue record of a camera accessory (housing, bracket, memory card).
/// </summary>
[DataType(Name = "DbOpsCameraAccessories", Text = ObjectLibOpsLocalizationDictionary.CameraHousingAccessories)]
[ItemSerializable]
public class DbOpsCameraAccessories : DbOpsDevice
{
    /// <summary>
    /// The empty record of this table, shared by every instance; DbEmptyObjectManager sets it.
    /// </summary>
    public static IDbObject EmptyObjRef { get; private set; }

    public override void SetEmptyObject(IDbObject emptyObject) => EmptyObjRef = emptyObject;

    /// <summary>
    /// Kind of accessory.
    /// </summary>
    [DataFieldPrimitive(Name = "AccessoriesType", Category = PlatformLocalizationDictionary.General)]
    [PropertyOrder(200)]
    public CameraAccessoriesType AccessoriesType { get; set; }
}
