namespace Prisarix.Acad;

/// <summary>
/// Bounds of a report block on its page, in drawing units.
/// </summary>
public struct RpRect
{
    public double Left { get; set; }

    public double Top { get; set; }

    public double Right { get; set; }

    public double Bottom { get; set; }

    /// <summary>
    /// Right minus Left.
    /// </summary>
    public double Width => Right - Left;

    /// <summary>
    /// Distance between Top and Bottom, whatever the direction of the Y axis.
    /// </summary>
    public double Height => System.Math.Abs(Top - Bottom);
}
