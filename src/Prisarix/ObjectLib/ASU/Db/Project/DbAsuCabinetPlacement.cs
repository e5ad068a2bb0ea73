using Prisarix.Data;
using Prisarix.ObjectLib.ASU.Db.Localization;

namespace Prisarix.ObjectLib.ASU.Db.Project;

/// <summary>
/// Where something stands on a side of a cabinet: a device (of the cabinet, of a node's unit or of an action), a rail
/// or a duct. A device on a rail keeps X from the rail's left edge.
/// </summary>
[DataType(Name = "AsuCabinetPlacement", Text = AsuDbLocalizationDictionary.Position)]
public sealed class DbAsuCabinetPlacement : DbObject, ICatalogReference, ISpecificationRow
{
    /// <summary>The cabinet.</summary>
    [DataFieldParent(Name = "Cabinet")]
    public DbAsuCabinet? Cabinet { get; set; }

    /// <summary>What the placement puts there.</summary>
    [DataFieldPrimitive(Name = "Kind")]
    public AsuPlacementKind Kind { get; set; }

    /// <summary>The side of the cabinet.</summary>
    [DataFieldPrimitive(Name = "Surface")]
    public AsuPlacementSurface Surface { get; set; }

    /// <summary>The cabinet device placed, or null.</summary>
    [DataFieldParent(Name = "Device")]
    public DbAsuCabinetDevice? Device { get; set; }

    /// <summary>The node whose unit is placed, or null.</summary>
    [DataFieldParent(Name = "Node")]
    public DbAsuNodeInstance? Node { get; set; }

    /// <summary>The unit of <see cref="Node"/> placed.</summary>
    [DataFieldPrimitive(Name = "UnitId")]
    public int UnitId { get; set; }

    /// <summary>The signal action whose device is placed, or null.</summary>
    [DataFieldParent(Name = "Action")]
    public DbAsuSignalAction? Action { get; set; }

    /// <inheritdoc />
    [DataFieldPrimitive(Name = "CatalogTable")]
    public string CatalogTable { get; set; } = string.Empty;

    /// <inheritdoc />
    [DataFieldPrimitive(Name = "CatalogId")]
    public int CatalogId { get; set; }

    /// <inheritdoc />
    public IDbObject? CatalogObject { get; set; }

    /// <summary>The id of the rail the device stands on; 0 when none.</summary>
    [DataFieldPrimitive(Name = "RailId")]
    public int RailId { get; set; }

    /// <summary>X on the side, or from the rail's left edge.</summary>
    [DataFieldPrimitive(Name = "X")]
    public double X { get; set; }

    /// <summary>Y on the side; 0 on a rail.</summary>
    [DataFieldPrimitive(Name = "Y")]
    public double Y { get; set; }

    /// <summary>The rack unit a strip of a rack takes.</summary>
    [DataFieldPrimitive(Name = "RackUnit")]
    public int RackUnit { get; set; }

    /// <summary>How far the device stands out of the side.</summary>
    [DataFieldPrimitive(Name = "DepthShift")]
    public double DepthShift { get; set; }

    /// <summary>The length of a rail or a duct.</summary>
    [DataFieldPrimitive(Name = "Length")]
    public double Length { get; set; }

    /// <summary>Whether a rail or a duct runs upright.</summary>
    [DataFieldPrimitive(Name = "Vertical")]
    public bool Vertical { get; set; }

    /// <summary>The placement's place among the placements of its cabinet.</summary>
    [DataFieldPrimitive(Name = "SortOrder")]
    public int SortOrder { get; set; }

    /// <inheritdoc />
    [DataFieldPrimitive(Name = "ExcludedFromSpecification")]
    public bool ExcludedFromSpecification { get; set; }

    /// <inheritdoc />
    public override string DbName { get; set; } = string.Empty;
}
