using Prisarix.Data;
using Prisarix.ObjectLib.Spatial.Db.Localization;

namespace Prisarix.ObjectLib.Spatial.Db;

/// <summary>
/// A sheet bound to a storey as its plan: the sheet's id and where the sheet lies on the storey (base point,
/// rotation, and drawing units in one millimetre).
/// </summary>
[DataType(Name = "SpatialPlan", Text = SpatialDbLocalizationDictionary.План)]
public sealed class DbSpatialPlan : DbObject
{
    /// <summary>The storey, or null.</summary>
    [DataFieldParent(Name = "Level")]
    public DbSpatialLevel? Level { get; set; }

    /// <summary>The id of the sheet.</summary>
    [DataFieldPrimitive(Name = "PaperId")]
    public int PaperId { get; set; }

    /// <summary>The base point's X.</summary>
    [DataFieldPrimitive(Name = "BaseX")]
    public double BaseX { get; set; }

    /// <summary>The base point's Y.</summary>
    [DataFieldPrimitive(Name = "BaseY")]
    public double BaseY { get; set; }

    /// <summary>The sheet's rotation.</summary>
    [DataFieldPrimitive(Name = "Rotation")]
    public double Rotation { get; set; }

    /// <summary>Drawing units in one millimetre of the sheet.</summary>
    [DataFieldPrimitive(Name = "UnitsPerMm")]
    public double UnitsPerMm { get; set; } = 1;

    /// <inheritdoc />
    public override string DbName { get; set; } = string.Empty;
}
