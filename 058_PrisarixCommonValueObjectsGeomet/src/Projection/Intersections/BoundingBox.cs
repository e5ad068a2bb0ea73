namespace Prisarix.Common.ValueObjects.Geometry.Projection.Intersections;

/// <summary>
/// An axis-aligned rectangle in the plane.
/// </summary>
internal readonly struct BoundingBox
{
    public readonly float MinX;
    public readonly float MinY;
    public readonly float MaxX;
    public readonly float MaxY;

    internal BoundingBox(float minX, float minY, float maxX, float maxY)
    {
        MinX = minX;
        MinY = minY;
        MaxX = maxX;
        MaxY = maxY;
    }

    /// <summary>True when neither extent is inverted.</summary>
    public bool IsValid => MinX <= MaxX && MinY <= MaxY;

    /// <summary>
    /// Used for display only; formatting follows the current culture.
    /// </summary>
    public override string ToString() => $"[{MinX};{MinY} - {MaxX};{MaxY}]";
}
