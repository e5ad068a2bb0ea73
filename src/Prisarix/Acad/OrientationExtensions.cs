namespace Prisarix.Acad;

/// <summary>
/// Operations on <see cref="Orientation"/>.
/// </summary>
public static class OrientationExtensions
{
    /// <summary>
    /// The opposite side: LEFT and RIGHT swap; an orientation without an opposite (Up) stays as it is.
    /// </summary>
    public static Orientation Reverse(this Orientation orientation)
    {
        switch (orientation)
        {
            case Orientation.LEFT:
                return Orientation.RIGHT;
            case Orientation.RIGHT:
                return Orientation.LEFT;
            default:
                return orientation;
        }
    }
}
