namespace Prisarix.ASU.AddIn.Reports.AutomationScheme;

/// <summary>
/// Размеры схемы автоматизации.
/// </summary>
internal static class AutomationSchemeSizes
{
    /// <summary>
    /// Радиус точки.
    /// </summary>
    public const double PointRadius = 1;

    /// <summary>
    /// Отступ надписи.
    /// </summary>
    public const double TextMargin = 1;
}
