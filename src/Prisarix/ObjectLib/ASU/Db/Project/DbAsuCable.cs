using Prisarix.Data;
using Prisarix.ObjectLib.ASU.Db.Localization;

namespace Prisarix.ObjectLib.ASU.Db.Project;

/// <summary>
/// The length of a cable span set by hand. The span is that of a device link, or of a signal of a node's unit.
/// </summary>
[DataType(Name = "AsuCable", Text = AsuDbLocalizationDictionary.Span)]
public sealed class DbAsuCable : DbObject
{
    /// <summary>The node whose signal the span carries, or null.</summary>
    [DataFieldParent(Name = "Node")]
    public DbAsuNodeInstance? Node { get; set; }

    /// <summary>The unit of <see cref="Node"/>.</summary>
    [DataFieldPrimitive(Name = "UnitId")]
    public int UnitId { get; set; }

    /// <summary>The connection (train) of the unit.</summary>
    [DataFieldPrimitive(Name = "TrainId")]
    public int TrainId { get; set; }

    /// <summary>The device link the span runs, or null.</summary>
    [DataFieldParent(Name = "Link")]
    public DbAsuDeviceLink? Link { get; set; }

    /// <summary>The span's length in metres.</summary>
    [DataFieldPrimitive(Name = "Length")]
    public double Length { get; set; }

    /// <summary>Whether only the length set by hand counts, never a routed one.</summary>
    [DataFieldPrimitive(Name = "LengthFixed")]
    public bool LengthFixed { get; set; }

    /// <inheritdoc />
    public override string DbName { get; set; } = string.Empty;
}
