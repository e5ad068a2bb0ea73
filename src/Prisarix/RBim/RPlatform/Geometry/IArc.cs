using Prisarix.Geometry.Objects;

namespace Prisarix.RBim.RPlatform.Geometry
{
    /// <summary>
    /// Revit Arc
    /// </summary>
    public interface IArc : ICurve
    {
        /// <summary>
        /// Normal
        /// </summary>
        /// <value>
        /// Normal
        /// </value>
        Vector3D Normal { get; }
        /// <summary>
        /// Center
        /// </summary>
        /// <value>
        /// Center
        /// </value>
        Point3D Center { get; }
    }
}
