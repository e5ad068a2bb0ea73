using System;

namespace Prisarix.CAE.RoomsAndFloors.EntityInstaller;

/// <summary>
/// Отступы брызгал для покрытия квадрата согласно СП
/// </summary>
public sealed class PointValue
{
    /// <summary>
    /// Heads on a square grid: spacing = radius·√2, and the wall offset is half that spacing.
    /// </summary>
    private static readonly double Sqrt2 = Math.Sqrt(2.0);

    /// <summary>
    /// Возвращает окружность покрытия точки по расстоянию
    /// </summary>
    public static double GetRadiusFromDistanceBetweenEntities(double distanceBetweenEntities)
    {
        // Inverse of the constructor, rounded to 2 decimals. Example: 4.24 → 3.0.
        return Math.Round(distanceBetweenEntities / Sqrt2, 2);
    }      
    
    public PointValue(double radius)
    {
        var distanceBetweenEntities = Sqrt2 * radius;
        CoverRadius = radius;
        BetweenEntities = distanceBetweenEntities;
        BetweenEntityAndWall = distanceBetweenEntities / 2.0;
    }

    /// <summary>
    /// Расстояние между брызгалами
    /// </summary>
    public double BetweenEntities { get; }
    /// <summary>
    /// Расстояние до стены
    /// </summary>
    public double BetweenEntityAndWall { get; }
    /// <summary>
    /// Окружность покрытия
    /// </summary>
    public double CoverRadius { get; }
}
