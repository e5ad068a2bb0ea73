using Prisarix.Acad.Module;
using Prisarix.Reflection;

namespace Prisarix.CAE;

/// <summary>
/// Per-document settings for the fire-proof specification mode and its rounding.
/// </summary>
public sealed class SpecificationConfig : Config
{
    /// <summary>
    /// Свойство для выбора, УО или ПФО свойства
    /// </summary>
    [ColumnInfo(Name = "FireProofSpecObjectsMode")]
    public bool FireProofSpecObjectsMode { get; set; } = true; 

    /// <summary>
    /// Округление (ПФО спек)
    /// </summary>
    [ColumnInfo(Name = "FireProofSpecObjectsRoundPrecision")]
    public double FireProofSpecObjectsRoundPrecision { get; set; } = 1.0d;
}
