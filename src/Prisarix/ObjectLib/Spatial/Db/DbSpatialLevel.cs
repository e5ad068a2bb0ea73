using Prisarix.Data;
using Prisarix.ObjectLib.Spatial.Db.Localization;

namespace Prisarix.ObjectLib.Spatial.Db;

/// <summary>
/// A storey of the layout: its name, elevation and height, its place among the storeys, and the building it
/// belongs to. An empty <see cref="BuildingTable"/> marks a storey outside every building (see RowRef).
/// </summary>
[DataType(Name = "SpatialLevel", Text = SpatialDbLocalizationDictionary.Уровень)]
public sealed class DbSpatialLevel : DbObject
{
    /// <summary>The storey's name.</summary>
    [DataFieldPrimitive(Name = "Name")]
    public string Name { get; set; } = string.Empty;

    /// <summary>The elevation of the storey's floor, in millimetres.</summary>
    [DataFieldPrimitive(Name = "Elevation")]
    public double Elevation { get; set; }

    /// <summary>The storey's own height, in millimetres.</summary>
    [DataFieldPrimitive(Name = "Height")]
    public double Height { get; set; }

    /// <summary>The order among storeys of equal elevation.</summary>
    [DataFieldPrimitive(Name = "SortOrder")]
    public int SortOrder { get; set; }

    /// <summary>The table of the building the storey belongs to, or empty for none.</summary>
    [DataFieldPrimitive(Name = "BuildingTable")]
    public string BuildingTable { get; set; } = string.Empty;

    /// <summary>The id of the building in <see cref="BuildingTable"/>.</summary>
    [DataFieldPrimitive(Name = "BuildingId")]
    public int BuildingId { get; set; }

    /// <summary>The storey's name, as the data layer shows it.</summary>
    public override string DbName
    {
        get => Name;
        set => Name = value ?? string.Empty;
    }
}
