namespace Prisarix.Geometry
{
    /// <summary>
    /// Specifies the axis of the coordinate system
    /// </summary>
    public enum Axis
    {
        /// <summary>
        /// Values double as indices for cycling axes, e.g. in a k-d tree.
        /// </summary>
        X = 0,
        Y = 1,
        Z = 2
    }
}
