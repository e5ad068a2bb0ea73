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

    /// <summary>
    /// The box around both endpoints of every edge; inverted (not <see cref="IsValid"/>) when there
    /// are no edges or a coordinate is NaN.
    /// </summary>
    internal static BoundingBox FromEdges(System.ReadOnlySpan<ProjectedEdge> edges)
    {
        float minX = float.PositiveInfinity, minY = float.PositiveInfinity;
        float maxX = float.NegativeInfinity, maxY = float.NegativeInfinity;
        var hasNaN = false;
        for (var i = 0; i < edges.Length; i++)
        {
            var start = edges[i].Start;
            var end = edges[i].End;
            hasNaN |= float.IsNaN(start.X) || float.IsNaN(start.Y) || float.IsNaN(end.X) || float.IsNaN(end.Y);
            minX = System.Math.Min(minX, System.Math.Min(start.X, end.X));
            minY = System.Math.Min(minY, System.Math.Min(start.Y, end.Y));
            maxX = System.Math.Max(maxX, System.Math.Max(start.X, end.X));
            maxY = System.Math.Max(maxY, System.Math.Max(start.Y, end.Y));
        }

        return hasNaN
            ? new BoundingBox(float.NaN, float.NaN, float.NaN, float.NaN)
            : new BoundingBox(minX, minY, maxX, maxY);
    }

    /// <summary>True when neither extent is inverted.</summary>
    public bool IsValid => MinX <= MaxX && MinY <= MaxY;

    /// <summary>
    /// Used for display only; formatting follows the current culture.
    /// </summary>
    public override string ToString() => $"[{MinX};{MinY} - {MaxX};{MaxY}]";
}
