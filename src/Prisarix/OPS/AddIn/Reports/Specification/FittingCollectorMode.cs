namespace Prisarix.OPS.AddIn.Reports.Specification;

/// <summary>
/// Режим работы сборщика для ОПС.
/// </summary>
public enum FittingCollectorMode
{
    /// <summary>
    /// Не пожарный.
    /// </summary>
    NoFire,
    
    /// <summary>
    /// Пожарный.
    /// </summary>
    Fire
}
