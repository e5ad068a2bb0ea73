using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;
using System;

namespace Prisarix.Common.ValueObjects.Geometry.Projection;

/// <summary>
/// The float tolerances here are absolute values in meters or parameter units; the view direction
/// is normalised first so they keep the same meaning for any input length.
/// </summary>
static class Constants
{
    /// <summary>
    /// Degrees to radians factor
    /// </summary>
    public const float Deg2Rad = (float)(Math.PI / 180.0);

    /// <summary>
    /// Epsilon for float operations
    /// </summary>
    public const float Epsilon = 1e-7f;

    /// <summary>
    /// Empiric absolute threshold where t(param) is considering equal to 0 or 1
    /// </summary>
    public const float IntersectionParamEpsilon = 1e-2f;

    /// <summary>
    /// Cache line alignment value, compatible with all Intel/AMD x86-64 and ARM/Apple Silicon CPUs. Used for structure alignment
    /// </summary>
    public const int CacheLineAlignment = 64;

    /// <summary>
    /// A modulo of iterations count after which cancellation is checked in <see cref="CancellationToken.IsCancellationRequested"/> property
    /// </summary>
    public const int CancellationCheckInterval = 64;

    /// <summary>
    /// Modulo mask of iterations count. If (<see cref="int"/> and <see cref="CancellationCheckMask"/>) == 0 after increment, the cancellation is checked.
    /// So, the <see cref="CancellationToken.IsCancellationRequested"/> property is not checked frequently, but still supports cancellation
    /// </summary>
    public const int CancellationCheckMask = CancellationCheckInterval - 1;

    /// <summary>
    /// The minimum amount of objects to make an intersection of their edges (at least 2 objects)
    /// </summary>
    public const int MinObjectsToIntersect = 2;

    /// <summary>
    /// Coordinate cell size (meters) for quantizing a line to search for triangle shared edges that must not be intersected
    /// </summary>
    public const float LineKeyCoordCell = 1e-4f; // 0.1 mm by default

    /// <summary>
    /// Minimum not-zero side of a triangle. Used for calculating <see cref="MinNotZeroLengthOfTriangleNormal"/> value. Equals
    /// to <see cref="Meter.Epsilon"/>
    /// </summary>
    public static readonly double MinNotZeroSide = Meter.Epsilon.ValueInMeter();

    /// <summary>
    /// Minimum not-zero angle of a triangle. Used for calculating <see cref="MinNotZeroLengthOfTriangleNormal"/> value. Equals
    /// to <see cref="Angle.Epsilon"/>
    /// </summary>
    public static readonly double MinNotZeroAngle = Angle.Epsilon.Radian.ValueInRadian();

    /// <summary>
    /// Minimum not-zero length of a triangle normal (cross product of two edges)
    /// </summary>
    public static readonly float MinNotZeroLengthOfTriangleNormal =
        (float)(MinNotZeroSide * MinNotZeroSide * Math.Sin(Math.PI - 2 * MinNotZeroAngle));

    /// <summary>
    /// Minimum not-zero length of a cross product with the view direction. Used for determining a line having zero length when projected
    /// </summary>
    public static readonly float MinNotZeroLengthOfVectorCrossViewDirection =
        (float)(MinNotZeroSide * Math.Sin(MinNotZeroAngle));
}
