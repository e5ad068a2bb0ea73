using Prisarix.Data;
using Prisarix.ObjectLib.ASU.Db.Localization;
using Prisarix.ObjectLib.ASU.Db.Marking;
using Prisarix.ObjectLib.WireCommon.Db.DbScs.Boards;

namespace Prisarix.ObjectLib.ASU.Db.Project;

/// <summary>
/// A cabinet of the project. Its catalog record is the enclosure: a shell, or a rack.
/// </summary>
[DataType(Name = "AsuCabinet", Text = AsuDbLocalizationDictionary.Cabinet)]
public sealed class DbAsuCabinet : DbObject, ICatalogReference, IMarkedRow, ISpecificationRow
{
    /// <summary>The system element the cabinet belongs to, or null.</summary>
    [DataFieldParent(Name = "Element")]
    public DbAsuSystemElement? Element { get; set; }

    /// <summary>The cabinet's designation.</summary>
    [DataFieldPrimitive(Name = "Position")]
    public string Position { get; set; } = string.Empty;

    /// <inheritdoc />
    [DataFieldPrimitive(Name = "MarkNumber")]
    public int MarkNumber { get; set; }

    /// <inheritdoc />
    [DataFieldPrimitive(Name = "MarkedAs")]
    public string MarkedAs { get; set; } = string.Empty;

    /// <summary>The cabinet's place among the cabinets.</summary>
    [DataFieldPrimitive(Name = "SortOrder")]
    public int SortOrder { get; set; }

    /// <inheritdoc />
    [DataFieldPrimitive(Name = "CatalogTable")]
    public string CatalogTable { get; set; } = string.Empty;

    /// <inheritdoc />
    [DataFieldPrimitive(Name = "CatalogId")]
    public int CatalogId { get; set; }

    /// <inheritdoc />
    public IDbObject? CatalogObject { get; set; }

    /// <summary>The width of the cabinet's own mounting plate; 0 when the enclosure gives the plate.</summary>
    [DataFieldPrimitive(Name = "PlateWidth")]
    public double PlateWidth { get; set; }

    /// <summary>The height of the cabinet's own mounting plate; 0 when the enclosure gives the plate.</summary>
    [DataFieldPrimitive(Name = "PlateHeight")]
    public double PlateHeight { get; set; }

    /// <summary>How the units of a rack are numbered.</summary>
    [DataFieldPrimitive(Name = "UnitNumbering")]
    public AsuUnitNumbering UnitNumbering { get; set; }

    /// <inheritdoc />
    [DataFieldPrimitive(Name = "ExcludedFromSpecification")]
    public bool ExcludedFromSpecification { get; set; }

    /// <summary>The enclosure of the cabinet: its catalog record, or null.</summary>
    public IDbObject? Enclosure => CatalogObject;

    /// <summary>The rack the cabinet is, or null when the enclosure is no rack.</summary>
    public DbScsShellDistr? Rack => CatalogObject as DbScsShellDistr;

    /// <summary>Whether the cabinet is a rack.</summary>
    public bool IsRack => Rack is not null;

    /// <inheritdoc />
    string IMarkedRow.Designation
    {
        get => Position;
        set => Position = value ?? string.Empty;
    }

    /// <inheritdoc />
    public override string DbName
    {
        get => Position;
        set => Position = value ?? string.Empty;
    }
}
