namespace Prisarix.ObjectLib.Spatial.Model;

/// <summary>
/// Размер расчётной области таблички.
/// </summary>
public readonly record struct SignSize
(
    double Width,
    double Depth
);
