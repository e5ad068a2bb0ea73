using Prisarix.Data;
using Prisarix.ObjectLib.ASU.Db.Catalog.Devices;
using Prisarix.ObjectLib.ASU.Db.Catalog.Templates;
using Prisarix.ObjectLib.ASU.Db.Localization;
using Prisarix.ObjectLib.ASU.Db.Marking;

namespace Prisarix.ObjectLib.ASU.Db.Project;

/// <summary>
/// A node of the project: an instance of a node template, or a standalone device that has no template and is
/// made by its own catalog record.
/// </summary>
[DataType(Name = "AsuNodeInstance", Text = AsuDbLocalizationDictionary.Node)]
public sealed class DbAsuNodeInstance : DbObject, ICatalogReference, IMarkedRow, ISpecificationRow
{
    private OwnFieldDevice? _ownUnit;

    /// <summary>The instance's name.</summary>
    [DataFieldPrimitive(Name = "InstanceName")]
    public string InstanceName { get; set; } = string.Empty;

    /// <inheritdoc />
    [DataFieldPrimitive(Name = "MarkNumber")]
    public int MarkNumber { get; set; }

    /// <inheritdoc />
    [DataFieldPrimitive(Name = "MarkedAs")]
    public string MarkedAs { get; set; } = string.Empty;

    /// <summary>The system element the node belongs to.</summary>
    [DataFieldParent(Name = "Element")]
    public DbAsuSystemElement Element { get; set; } = null!;

    /// <summary>The cabinet the node's devices are put into, or null.</summary>
    [DataFieldParent(Name = "Cabinet")]
    public DbAsuCabinet? Cabinet { get; set; }

    /// <summary>The template the node is an instance of; null for a standalone device.</summary>
    [DataFieldParent(Name = "Template")]
    public DbAsuNodeTemplate? Template { get; set; }

    /// <summary>The node's place among the nodes of its element.</summary>
    [DataFieldPrimitive(Name = "SortOrder")]
    public int SortOrder { get; set; }

    /// <summary>Where the standalone device is installed.</summary>
    [DataFieldPrimitive(Name = "Installation")]
    public AsuDeviceInstallation Installation { get; set; }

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

    /// <summary>Whether the node is a standalone device: it has no template.</summary>
    public bool IsStandalone => Template is null;

    /// <summary>
    /// The single unit of a standalone device: the field device 0, made by the node's catalog record and installed as
    /// the node is; null for an instance of a template. The same unit object is handed out on every read, and its
    /// installation is the node's own: setting it sets the node's.
    /// </summary>
    public DbAsuNodeTemplateFieldDevice? OwnUnit
    {
        get
        {
            if (!IsStandalone)
                return null;
            _ownUnit ??= new OwnFieldDevice(this);
            _ownUnit.UnitId = 0;
            _ownUnit.Position = string.Empty;
            _ownUnit.CatalogDevice = CatalogObject;
            return _ownUnit;
        }
    }

    /// <inheritdoc />
    string IMarkedRow.Designation
    {
        get => InstanceName;
        set => InstanceName = value ?? string.Empty;
    }

    /// <inheritdoc />
    public override string DbName
    {
        get => InstanceName;
        set => InstanceName = value ?? string.Empty;
    }

    /// <summary>The field device of a standalone node, installed where its node is.</summary>
    private sealed class OwnFieldDevice : DbAsuNodeTemplateFieldDevice
    {
        private readonly DbAsuNodeInstance _node;

        public OwnFieldDevice(DbAsuNodeInstance node)
        {
            _node = node;
        }

        /// <inheritdoc />
        public override AsuDeviceInstallation Installation
        {
            get => _node.Installation;
            set => _node.Installation = value;
        }
    }
}
