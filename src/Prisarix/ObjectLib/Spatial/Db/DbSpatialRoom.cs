using Prisarix.Data;
using Prisarix.ObjectLib.Spatial.Db.Localization;

namespace Prisarix.ObjectLib.Spatial.Db;

/// <summary>
/// A room on a storey: number, name and height, the anchor its contour is stored relative to, the contour text,
/// the territory it belongs to (an empty <see cref="TerritoryTable"/> for none) and the id of the source room it
/// was loaded from.
/// </summary>
[DataType(Name = "SpatialRoom", Text = SpatialDbLocalizationDictionary.Помещение)]
public sealed class DbSpatialRoom : DbObject
{
    /// <summary>The storey the room is on, or null.</summary>
    [DataFieldParent(Name = "Level")]
    public DbSpatialLevel? Level { get; set; }

    /// <summary>The room's number.</summary>
    [DataFieldPrimitive(Name = "Number")]
    public string Number { get; set; } = string.Empty;

    /// <summary>The room's name.</summary>
    [DataFieldPrimitive(Name = "Name")]
    public string Name { get; set; } = string.Empty;

    /// <summary>The room's height, in millimetres.</summary>
    [DataFieldPrimitive(Name = "Height")]
    public double Height { get; set; }

    /// <summary>The anchor's X on the storey.</summary>
    [DataFieldPrimitive(Name = "X")]
    public double X { get; set; }

    /// <summary>The anchor's Y on the storey.</summary>
    [DataFieldPrimitive(Name = "Y")]
    public double Y { get; set; }

    /// <summary>The anchor's rotation.</summary>
    [DataFieldPrimitive(Name = "Rotation")]
    public double Rotation { get; set; }

    /// <summary>The contour as text, relative to the anchor.</summary>
    [DataFieldPrimitive(Name = "Contour")]
    public string Contour { get; set; } = string.Empty;

    /// <summary>The table of the territory the room belongs to, or empty for none.</summary>
    [DataFieldPrimitive(Name = "TerritoryTable")]
    public string TerritoryTable { get; set; } = string.Empty;

    /// <summary>The id of the territory in <see cref="TerritoryTable"/>.</summary>
    [DataFieldPrimitive(Name = "TerritoryId")]
    public int TerritoryId { get; set; }

    /// <summary>The id of the source room the room was loaded from, or empty.</summary>
    [DataFieldPrimitive(Name = "SourceId")]
    public string SourceId { get; set; } = string.Empty;

    /// <inheritdoc />
    public override string DbName { get; set; } = string.Empty;
}
