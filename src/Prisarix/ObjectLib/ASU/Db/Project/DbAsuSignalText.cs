using Prisarix.Data;
using Prisarix.ObjectLib.ASU.Db.Localization;
using Prisarix.ObjectLib.ASU.Db.Signals;

namespace Prisarix.ObjectLib.ASU.Db.Project;

/// <summary>
/// The text of a signal of a standalone device: a template names the signals of its nodes itself.
/// </summary>
[DataType(Name = "AsuSignalText", Text = AsuDbLocalizationDictionary.SignalMarking)]
public sealed class DbAsuSignalText : DbObject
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

    /// <summary>The signal's name.</summary>
    [DataFieldPrimitive(Name = "Name")]
    public string Name { get; set; } = string.Empty;

    /// <summary>The lower limit of the measuring range.</summary>
    [DataFieldPrimitive(Name = "LowerLimit")]
    public string LowerLimit { get; set; } = string.Empty;

    /// <summary>The upper limit of the measuring range.</summary>
    [DataFieldPrimitive(Name = "UpperLimit")]
    public string UpperLimit { get; set; } = string.Empty;

    /// <summary>The unit of the measuring range.</summary>
    [DataFieldPrimitive(Name = "MeasureUnit")]
    public string MeasureUnit { get; set; } = string.Empty;

    /// <summary>The connection scheme.</summary>
    [DataFieldPrimitive(Name = "ConnectionScheme")]
    public string ConnectionScheme { get; set; } = string.Empty;

    /// <summary>
    /// Writes <paramref name="text"/> into the row.
    /// </summary>
    public void TakeText(AsuSignalText text)
    {
        Guard.ThrowIf.Argument.IsNull(text);
        Name = text.Name;
        LowerLimit = text.Range.LowerLimit;
        UpperLimit = text.Range.UpperLimit;
        MeasureUnit = text.Range.MeasureUnit;
        ConnectionScheme = text.ConnectionScheme;
    }

    /// <summary>
    /// The text the row holds.
    /// </summary>
    public AsuSignalText ToSignalText() =>
        new(Name ?? string.Empty,
            new AsuSignalRange(LowerLimit ?? string.Empty, UpperLimit ?? string.Empty, MeasureUnit ?? string.Empty),
            ConnectionScheme ?? string.Empty);

    /// <inheritdoc />
    public override string DbName
    {
        get => Name;
        set => Name = value ?? string.Empty;
    }
}
