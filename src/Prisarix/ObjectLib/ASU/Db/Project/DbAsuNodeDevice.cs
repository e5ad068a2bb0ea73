using Prisarix.Data;
using Prisarix.ObjectLib.ASU.Db.Localization;

namespace Prisarix.ObjectLib.ASU.Db.Project;

/// <summary>
/// What the project keeps about one unit of a node: whether the unit's device is counted in the specification.
/// </summary>
[DataType(Name = "AsuNodeDevice", Text = AsuDbLocalizationDictionary.Unit)]
public sealed class DbAsuNodeDevice : DbObject, ISpecificationRow
{
    /// <summary>The node.</summary>
    [DataFieldParent(Name = "Node")]
    public DbAsuNodeInstance? Node { get; set; }

    /// <summary>The unit of <see cref="Node"/>.</summary>
    [DataFieldPrimitive(Name = "UnitId")]
    public int UnitId { get; set; }

    /// <inheritdoc />
    [DataFieldPrimitive(Name = "ExcludedFromSpecification")]
    public bool ExcludedFromSpecification { get; set; }

    /// <inheritdoc />
    public override string DbName { get; set; } = string.Empty;
}
