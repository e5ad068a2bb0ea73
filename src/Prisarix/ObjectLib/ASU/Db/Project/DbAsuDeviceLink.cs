using Prisarix.Data;
using Prisarix.ObjectLib.ASU.Db.Localization;

namespace Prisarix.ObjectLib.ASU.Db.Project;

/// <summary>
/// A link between slots of two devices. Each end is a cabinet device, or else a unit of a node.
/// </summary>
[DataType(Name = "AsuDeviceLink", Text = AsuDbLocalizationDictionary.Line)]
public sealed class DbAsuDeviceLink : DbObject
{
    /// <summary>The cabinet device of the first end, or null.</summary>
    [DataFieldParent(Name = "FirstDevice")]
    public DbAsuCabinetDevice? FirstDevice { get; set; }

    /// <summary>The node of the first end, or null.</summary>
    [DataFieldParent(Name = "FirstNode")]
    public DbAsuNodeInstance? FirstNode { get; set; }

    /// <summary>The unit of <see cref="FirstNode"/>.</summary>
    [DataFieldPrimitive(Name = "FirstUnitId")]
    public int FirstUnitId { get; set; }

    /// <summary>The slot of the first end.</summary>
    [DataFieldPrimitive(Name = "FirstSlotId")]
    public int FirstSlotId { get; set; }

    /// <summary>The cabinet device of the second end, or null.</summary>
    [DataFieldParent(Name = "SecondDevice")]
    public DbAsuCabinetDevice? SecondDevice { get; set; }

    /// <summary>The node of the second end, or null.</summary>
    [DataFieldParent(Name = "SecondNode")]
    public DbAsuNodeInstance? SecondNode { get; set; }

    /// <summary>The unit of <see cref="SecondNode"/>.</summary>
    [DataFieldPrimitive(Name = "SecondUnitId")]
    public int SecondUnitId { get; set; }

    /// <summary>The slot of the second end.</summary>
    [DataFieldPrimitive(Name = "SecondSlotId")]
    public int SecondSlotId { get; set; }

    /// <inheritdoc />
    public override string DbName { get; set; } = string.Empty;
}
