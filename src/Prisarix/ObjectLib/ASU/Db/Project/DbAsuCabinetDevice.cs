using Prisarix.Data;
using Prisarix.ObjectLib.ASU.Db.Localization;
using Prisarix.ObjectLib.ASU.Db.Marking;
using Prisarix.OPS.Db.DbTables.BaseItems;

namespace Prisarix.ObjectLib.ASU.Db.Project;

/// <summary>
/// A device standing in a cabinet: a controller, a module, a power supply... A module hangs on its host device.
/// </summary>
[DataType(Name = "AsuCabinetDevice", Text = AsuDbLocalizationDictionary.Device)]
public sealed class DbAsuCabinetDevice : DbObject, ICatalogReference, IMarkedRow, ISpecificationRow
{
    /// <summary>The cabinet the device stands in, or null.</summary>
    [DataFieldParent(Name = "Cabinet")]
    public DbAsuCabinet? Cabinet { get; set; }

    /// <summary>The device's designation.</summary>
    [DataFieldPrimitive(Name = "Position")]
    public string Position { get; set; } = string.Empty;

    /// <inheritdoc />
    [DataFieldPrimitive(Name = "MarkNumber")]
    public int MarkNumber { get; set; }

    /// <inheritdoc />
    [DataFieldPrimitive(Name = "MarkedAs")]
    public string MarkedAs { get; set; } = string.Empty;

    /// <summary>The device's place among the devices of its cabinet.</summary>
    [DataFieldPrimitive(Name = "SortOrder")]
    public int SortOrder { get; set; }

    /// <summary>The id of the device the module hangs on; 0 for a device that stands by itself.</summary>
    [DataFieldPrimitive(Name = "HostId")]
    public int HostId { get; set; }

    /// <summary>The id of the host's port the module takes; 0 when none.</summary>
    [DataFieldPrimitive(Name = "HostPortId")]
    public int HostPortId { get; set; }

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

    /// <summary>The catalog device the row is (every device of a cabinet is one of the alarm devices' catalog), or null.</summary>
    public DbOpsDevice? CatalogDevice => CatalogObject as DbOpsDevice;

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
