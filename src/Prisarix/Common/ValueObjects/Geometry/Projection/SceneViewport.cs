using System;
using JetBrains.Annotations;

namespace Prisarix.Common.ValueObjects.Geometry.Projection;

/// <summary>
/// The visible screen-space window a <see cref="Scene"/> is rendered within: the <c>(MinX, MinY)</c> to <c>(MaxX, MaxY)</c> rectangle.
/// </summary>
[PublicAPI]
public sealed record SceneViewport
{
    /// <summary>
    /// Creates a viewport from its bounds.
    /// </summary>
    /// <param name="minX">Left edge of the window, in screen pixels.</param>
    /// <param name="minY">Top edge of the window, in screen pixels.</param>
    /// <param name="maxX">Right edge of the window, in screen pixels.</param>
    /// <param name="maxY">Bottom edge of the window, in screen pixels.</param>
    /// <exception cref="ArgumentException">A bound is not finite, or the window has no positive width or height.</exception>
    public SceneViewport(float minX, float minY, float maxX, float maxY)
    {
        // Checked first so NaN cannot slip past the ordering test below, since every comparison
        // with NaN is false.
        if (!float.IsFinite(minX) || !float.IsFinite(minY) || !float.IsFinite(maxX) || !float.IsFinite(maxY))
        {
            throw new ArgumentException($"Viewport bounds must be finite: ({minX}, {minY}) - ({maxX}, {maxY}).");
        }

        // Equal bounds are rejected as well, so width and height are always strictly positive.
        if (minX >= maxX || minY >= maxY)
        {
            throw new ArgumentException($"Viewport must have positive width and height: ({minX}, {minY}) - ({maxX}, {maxY}).");
        }

        this.MinX = minX;
        this.MinY = minY;
        this.MaxX = maxX;
        this.MaxY = maxY;
    }

    /// <summary>
    /// Left edge of the window, in screen pixels.
    /// </summary>
    public float MinX { get; }

    /// <summary>
    /// Top edge of the window, in screen pixels.
    /// </summary>
    public float MinY { get; }

    /// <summary>
    /// Right edge of the window, in screen pixels.
    /// </summary>
    public float MaxX { get; }

    /// <summary>
    /// Bottom edge of the window, in screen pixels.
    /// </summary>
    public float MaxY { get; }
}
