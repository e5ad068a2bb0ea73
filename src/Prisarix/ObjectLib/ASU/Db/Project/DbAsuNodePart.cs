using Prisarix.Data;
using Prisarix.ObjectLib.ASU.Db.Catalog.Devices;
using Prisarix.ObjectLib.ASU.Db.Localization;

namespace Prisarix.ObjectLib.ASU.Db.Project;

/// <summary>
/// A part chosen for a field device of a node: its embedded part or its mounting kit.
/// </summary>
[DataType(Name = "AsuNodePart", Text = AsuDbLocalizationDictionary.Device)]
public sealed class DbAsuNodePart : DbObject, ICatalogReference
{
    /// <summary>The node.</summary>
    [DataFieldParent(Name = "Node")]
    public DbAsuNodeInstance? Node { get; set; }

    /// <summary>Which part it is.</summary>
    [DataFieldPrimitive(Name = "Kind")]
    public FieldDevicePartKind Kind { get; set; }

    /// <inheritdoc />
    [DataFieldPrimitive(Name = "CatalogTable")]
    public string CatalogTable { get; set; } = string.Empty;

    /// <inheritdoc />
    [DataFieldPrimitive(Name = "CatalogId")]
    public int CatalogId { get; set; }

    /// <inheritdoc />
    public IDbObject? CatalogObject { get; set; }

    /// <inheritdoc />
    public override string DbName { get; set; } = string.Empty;
}
