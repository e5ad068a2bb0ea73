using Prisarix.Data;
using Prisarix.ObjectLib.Spatial.Db.Localization;

namespace Prisarix.ObjectLib.Spatial.Db;

/// <summary>
/// Where an object stands on a storey. The object is named by table, id and part (see SpatialKey); the place
/// keeps its point, rotation, mounting height and sign.
/// </summary>
[DataType(Name = "SpatialPlace", Text = SpatialDbLocalizationDictionary.Объект)]
public sealed class DbSpatialPlace : DbObject
{
    /// <summary>The storey, or null.</summary>
    [DataFieldParent(Name = "Level")]
    public DbSpatialLevel? Level { get; set; }

    /// <summary>The table of the object placed.</summary>
    [DataFieldPrimitive(Name = "ObjectTable")]
    public string ObjectTable { get; set; } = string.Empty;

    /// <summary>The id of the object placed.</summary>
    [DataFieldPrimitive(Name = "ObjectId")]
    public int ObjectId { get; set; }

    /// <summary>The part of the object placed; a hole differs from its whole in part alone.</summary>
    [DataFieldPrimitive(Name = "ObjectPart")]
    public int ObjectPart { get; set; }

    /// <summary>The point's X on the storey.</summary>
    [DataFieldPrimitive(Name = "X")]
    public double X { get; set; }

    /// <summary>The point's Y on the storey.</summary>
    [DataFieldPrimitive(Name = "Y")]
    public double Y { get; set; }

    /// <summary>The rotation.</summary>
    [DataFieldPrimitive(Name = "Rotation")]
    public double Rotation { get; set; }

    /// <summary>The mounting height.</summary>
    [DataFieldPrimitive(Name = "Height")]
    public double Height { get; set; }

    /// <summary>The sign drawn for the object, or empty.</summary>
    [DataFieldPrimitive(Name = "Sign")]
    public string Sign { get; set; } = string.Empty;

    /// <inheritdoc />
    public override string DbName { get; set; } = string.Empty;
}
