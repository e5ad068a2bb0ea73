using Prisarix.Data;
using Prisarix.ObjectLib.ASU.Db.Signals;

namespace Prisarix.ObjectLib.ASU.Db.Catalog.Templates;

/// <summary>
/// An item of a node template's kit that holds the text of one signal of the template.
/// </summary>
public sealed class DbAsuNodeTemplateText : DbKitItem
{
    /// <summary>The id of the unit whose device gives the signal.</summary>
    [DatabaseSerializable]
    public int UnitId { get; set; }

    /// <summary>The train id of the connection of the signal.</summary>
    [DatabaseSerializable]
    public int TrainId { get; set; }

    /// <summary>The signal's name.</summary>
    [DatabaseSerializable]
    public string Name { get; set; } = string.Empty;

    /// <summary>The lower limit of the measuring range.</summary>
    [DatabaseSerializable]
    public string LowerLimit { get; set; } = string.Empty;

    /// <summary>The upper limit of the measuring range.</summary>
    [DatabaseSerializable]
    public string UpperLimit { get; set; } = string.Empty;

    /// <summary>The unit of measure of the range.</summary>
    [DatabaseSerializable]
    public string MeasureUnit { get; set; } = string.Empty;

    /// <summary>The connection scheme.</summary>
    [DatabaseSerializable]
    public string ConnectionScheme { get; set; } = string.Empty;

    /// <summary>The text the item holds.</summary>
    public AsuSignalText Text
    {
        get => new(Name, new AsuSignalRange(LowerLimit, UpperLimit, MeasureUnit), ConnectionScheme);
        set
        {
            Guard.ThrowIf.Argument.IsNull(value);
            Name = value.Name;
            LowerLimit = value.Range.LowerLimit;
            UpperLimit = value.Range.UpperLimit;
            MeasureUnit = value.Range.MeasureUnit;
            ConnectionScheme = value.ConnectionScheme;
        }
    }
}
