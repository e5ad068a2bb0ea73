using System;

namespace Prisarix.ASU.Arrangement;

/// <summary>
/// A rectangle on the plate, given by its bottom left corner, looking at the front of it.
/// </summary>
public readonly record struct PlateRect(double Left, double Bottom, double Width, double Height)
{
    /// <summary>Allowance when two edges meet, in case the size is not whole.</summary>
    internal const double Tolerance = 0.01;

    /// <summary>The right edge.</summary>
    public double Right => Left + Width;

    /// <summary>The top edge.</summary>
    public double Top => Bottom + Height;

    /// <summary>Decides whether this rectangle holds this other whole.</summary>
    /// <param name="other">The nested rectangle.</param>
    public bool Contains(PlateRect other) =>
        other.Left >= Left - Tolerance &&
        other.Bottom >= Bottom - Tolerance &&
        other.Right <= Right + Tolerance &&
        other.Top <= Top + Tolerance;

    /// <summary>Decides whether this rectangle and this other cover the same place.</summary>
    /// <param name="other">The other rectangle.</param>
    public bool Overlaps(PlateRect other) =>
        Math.Min(Right, other.Right) - Math.Max(Left, other.Left) > Tolerance &&
        Math.Min(Top, other.Top) - Math.Max(Bottom, other.Bottom) > Tolerance;
}
