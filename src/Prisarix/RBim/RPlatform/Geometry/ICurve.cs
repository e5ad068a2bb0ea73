using System.Collections.Generic;
using Prisarix.Geometry.Objects;
using Prisarix.ValueObjects.Common;

namespace Prisarix.RBim.RPlatform.Geometry
{
    /// <summary>
    /// Revit curve
    /// </summary>
    public interface ICurve : IGeometryObject
    {
        /// <summary>
        /// Get start point
        /// </summary>
        /// <returns>
        /// Point
        /// </returns>
        Position3D GetStartPoint();
        /// <summary>
        /// Get end point
        /// </summary>
        /// <returns>
        /// Point
        /// </returns>
        Position3D GetEndPoint();
        /// <summary>
        /// Length
        /// </summary>
        /// <value>
        /// Length
        /// </value>
        Distance Length { get; }

        /// <summary>
        /// n + 1 points (n &lt; 51) that comprise a linear interpolation of this curve, sampled at fixed intervals (approximately Length/n + 1) along the curve, starting and ending at the endpoints of the curve
        /// </summary>
        IList<Position3D> GetPoints();
        /// <summary>
        /// Projects the point onto this curve; the result carries the nearest position, its
        /// parameter data and the distance to it.
        /// </summary>
        IIntersectionResult Project(Position3D point);
        /// <summary>
        /// Distance from the point to this curve, as a Distance value rather than a raw number.
        /// </summary>
        Distance DistanceTo(Position3D point);
        /// <summary>
        /// Evaluate
        /// </summary>
        /// <param name="parameter">Parameter</param>
        /// <param name="normalized">If true then parameter is normalize</param>
        /// <returns>Position</returns>
        Position3D Evaluate(double parameter, bool normalized);
        /// <summary>
        /// Get end parameter
        /// </summary>
        /// <param name="index">Index</param>
        /// <returns>
        /// Parameter
        /// </returns>
        double GetEndParameter(int index);
    }
}
