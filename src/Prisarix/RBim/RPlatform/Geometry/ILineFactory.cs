using Prisarix.Geometry.Objects;

namespace Prisarix.RBim.RPlatform.Geometry
{
    /// <summary>
    /// LineFactory
    /// </summary>
    public interface ILineFactory
    {
        /// <summary>
        /// CreateBound
        /// </summary>
        /// <param name="first">First</param>
        /// <param name="second">Second</param>
        /// <returns>
        /// Line
        /// </returns>
        ILine CreateBound(Position3D first, Position3D second);
        /// <summary>
        /// CreateBound
        /// </summary>
        /// <param name="first">First</param>
        /// <param name="second">Second</param>
        /// <returns>
        /// Line
        /// </returns>
        ILine CreateBound(Point3D first, Point3D second);
        /// <summary>
        /// CreateUnbound
        /// </summary>
        /// <param name="position">Position</param>
        /// <param name="direction">Direction</param>
        /// <returns>
        /// Line
        /// </returns>
        ILine CreateUnbound(Position3D position, Vector3D direction);
        /// <summary>
        /// CreateUnbound
        /// </summary>
        /// <param name="position">Position</param>
        /// <param name="direction">Direction</param>
        /// <returns>
        /// Line
        /// </returns>
        ILine CreateUnbound(Point3D position, Vector3D direction);
    }
}
