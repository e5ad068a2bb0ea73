using Prisarix.Geometry.Objects;
using Prisarix.ValueObjects.Common;

namespace Prisarix.RBim.RPlatform.Geometry
{
    /// <summary>
    /// Arc factory
    /// </summary>
    public interface IArcFactory
    {
        /// <summary>
        /// Creates arc with radius and angle
        /// </summary>
        /// <param name="plane">Arc plane</param>
        /// <param name="radius">Radius</param>
        /// <param name="startAngle">Start angle</param>
        /// <param name="endAngle">End angle</param>
        /// <returns>
        /// Arc
        /// </returns>
        IArc Create(IPlane plane, Distance radius, Angle startAngle, Angle endAngle);
        /// <summary>
        /// Create arc from 3 points
        /// </summary>
        /// <param name="startPosition">Start point</param>
        /// <param name="endPosition">End point</param>
        /// <param name="arcPosition">Point of middle</param>
        /// <returns>
        /// Arc
        /// </returns>
        IArc Create(Position3D startPosition, Position3D endPosition, Position3D arcPosition);
    }
}
