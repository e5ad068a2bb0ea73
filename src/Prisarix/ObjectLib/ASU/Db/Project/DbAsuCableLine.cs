using Prisarix.Data;
using Prisarix.ObjectLib.ASU.Db.Localization;

namespace Prisarix.ObjectLib.ASU.Db.Project;

/// <summary>
/// The choices made for a cable line: its catalog cable, its own marking, its exclusion from the specification. The
/// line is that of a device link, of a port of a cabinet device or of a port of a node's unit.
/// </summary>
[DataType(Name = "AsuCableLine", Text = AsuDbLocalizationDictionary.CableLine)]
public sealed class DbAsuCableLine : DbObject, ICatalogReference, ISpecificationRow
{
    /// <summary>The cabinet device whose port the line leaves, or null.</summary>
    [DataFieldParent(Name = "Device")]
    public DbAsuCabinetDevice? Device { get; set; }

    /// <summary>The node whose unit the line leaves, or null.</summary>
    [DataFieldParent(Name = "Node")]
    public DbAsuNodeInstance? Node { get; set; }

    /// <summary>The unit of <see cref="Node"/>.</summary>
    [DataFieldPrimitive(Name = "UnitId")]
    public int UnitId { get; set; }

    /// <summary>The device link the line runs, or null.</summary>
    [DataFieldParent(Name = "Link")]
    public DbAsuDeviceLink? Link { get; set; }

    /// <summary>The port the line leaves.</summary>
    [DataFieldPrimitive(Name = "PortId")]
    public int PortId { get; set; }

    /// <summary>The line's own marking; empty when the mask marks it.</summary>
    [DataFieldPrimitive(Name = "Marking")]
    public string Marking { get; set; } = string.Empty;

    /// <inheritdoc />
    [DataFieldPrimitive(Name = "CatalogTable")]
    public string CatalogTable { get; set; } = string.Empty;

    /// <inheritdoc />
    [DataFieldPrimitive(Name = "CatalogId")]
    public int CatalogId { get; set; }

    /// <inheritdoc />
    public IDbObject? CatalogObject { get; set; }

    /// <inheritdoc />
    [DataFieldPrimitive(Name = "ExcludedFromSpecification")]
    public bool ExcludedFromSpecification { get; set; }

    /// <inheritdoc />
    public override string DbName
    {
        get => Marking;
        set => Marking = value ?? string.Empty;
    }
}
