using Prisarix.Data;
using Prisarix.ObjectLib.ASU.Db.Catalog.Devices;
using Prisarix.ObjectLib.ASU.Db.Localization;

namespace Prisarix.ObjectLib.ASU.Db.Project;

/// <summary>
/// An action a signal of a node's unit drives, with the catalog device that carries it out, if any.
/// </summary>
[DataType(Name = "AsuSignalAction", Text = AsuDbLocalizationDictionary.SignalDevice)]
public sealed class DbAsuSignalAction : DbObject, ICatalogReference, ISpecificationRow
{
    /// <summary>The node the signal comes from.</summary>
    [DataFieldParent(Name = "Node")]
    public DbAsuNodeInstance? Node { get; set; }

    /// <summary>The unit of <see cref="Node"/>.</summary>
    [DataFieldPrimitive(Name = "UnitId")]
    public int UnitId { get; set; }

    /// <summary>The connection (train) of the unit.</summary>
    [DataFieldPrimitive(Name = "TrainId")]
    public int TrainId { get; set; }

    /// <summary>The action's place among the actions of the signal.</summary>
    [DataFieldPrimitive(Name = "SortOrder")]
    public int SortOrder { get; set; }

    /// <summary>What the action does.</summary>
    [DataFieldPrimitive(Name = "ActionType")]
    public string ActionType { get; set; } = string.Empty;

    /// <summary>The designation of the action's device.</summary>
    [DataFieldPrimitive(Name = "Designation")]
    public string Designation { get; set; } = string.Empty;

    /// <inheritdoc />
    [DataFieldPrimitive(Name = "CatalogTable")]
    public string CatalogTable { get; set; } = string.Empty;

    /// <inheritdoc />
    [DataFieldPrimitive(Name = "CatalogId")]
    public int CatalogId { get; set; }

    /// <inheritdoc />
    public IDbObject? CatalogObject { get; set; }

    /// <summary>Where the action's device is installed.</summary>
    [DataFieldPrimitive(Name = "Installation")]
    public AsuDeviceInstallation Installation { get; set; }

    /// <inheritdoc />
    [DataFieldPrimitive(Name = "ExcludedFromSpecification")]
    public bool ExcludedFromSpecification { get; set; }

    /// <inheritdoc />
    public override string DbName
    {
        get => Designation;
        set => Designation = value ?? string.Empty;
    }
}
