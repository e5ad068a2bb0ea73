using System.Collections.Generic;

namespace Prisarix.RBim.RPlatform.Geometry
{
    /// <summary>
    /// Solid curve intersection result
    /// </summary>
    public interface ISolidCurveIntersection
    {
        /// <summary>
        /// Number of curve segments that lie inside the solid; zero when the curve misses it.
        /// </summary>
        int SegmentCount { get; }
        /// <summary>
        /// Segments
        /// </summary>
        /// <value>
        /// Segments
        /// </value>
        IEnumerable<ICurve> Segments { get; }
    }

}
