using Prisarix.Data;
using Prisarix.ObjectLib.ASU.Db.Localization;

namespace Prisarix.ObjectLib.ASU.Db.Project;

/// <summary>
/// A signal of a node's unit taken by a port of a controller.
/// </summary>
[DataType(Name = "AsuSignalLink", Text = AsuDbLocalizationDictionary.Connection)]
public sealed class DbAsuSignalLink : DbObject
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

    /// <summary>The controller or module that takes the signal.</summary>
    [DataFieldParent(Name = "Controller")]
    public DbAsuCabinetDevice? Controller { get; set; }

    /// <summary>The port of <see cref="Controller"/>.</summary>
    [DataFieldPrimitive(Name = "PortId")]
    public int PortId { get; set; }

    /// <summary>The link's place among the links.</summary>
    [DataFieldPrimitive(Name = "SortOrder")]
    public int SortOrder { get; set; }

    /// <inheritdoc />
    public override string DbName { get; set; } = string.Empty;
}
