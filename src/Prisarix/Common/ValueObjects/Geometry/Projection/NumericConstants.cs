namespace Prisarix.Common.ValueObjects.Geometry.Projection;

/// <summary>
/// Named numeric constants of the projection code.
/// </summary>
internal static class NumericConstants
{
    /// <summary>Single-precision zero.</summary>
    public const float Zero = 0f;
}
