using Prisarix.Data;
using Prisarix.OPS.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Reflection;
using System.Collections.Generic;

namespace Prisarix.OPS.Db.DbTables.VideoSurveillance;

/// <summary>
/// Catalogue record of a camera matrix format (for example 1/3"): the size of its light-sensitive area.
/// </summary>
[DataType(Name = "DbOpsCameraMatrix")]
[ItemSerializable]
public class DbOpsCameraMatrix : DbObject
{
    /// <summary>
    /// The empty record of this table, shared by every instance; DbEmptyObjectManager sets it.
    /// </summary>
    public static IDbObject EmptyObjRef { get; private set; }

    public override void SetEmptyObject(IDbObject emptyObject) => EmptyObjRef = emptyObject;

    private string _dbName = string.Empty;

    /// <summary>
    /// Name of the format.
    /// </summary>
    [DataFieldPrimitive(Name = "Name", Text = PlatformLocalizationDictionary.Name, Category = PlatformLocalizationDictionary.General, Main = true)]
    [PropertyOrder(100)]
    public override string DbName { get => _dbName; set => _dbName = value ?? string.Empty; }

    /// <summary>
    /// Width of the matrix, mm.
    /// </summary>
    [DataFieldPrimitive(Name = "MatrixWidth", Category = PlatformLocalizationDictionary.General)]
    [PropertyOrder(201)]
    public double MatrixWidth { get; set; }

    /// <summary>
    /// Height of the matrix, mm.
    /// </summary>
    [DataFieldPrimitive(Name = "MatrixHeight", Category = PlatformLocalizationDictionary.General)]
    [PropertyOrder(202)]
    public double MatrixHeight { get; set; }
}
