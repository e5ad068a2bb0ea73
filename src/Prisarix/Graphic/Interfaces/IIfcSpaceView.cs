using System.Collections.Generic;
using Prisarix.Utils.Point3d;

namespace Prisarix.Graphic.Interfaces
{
    public interface IIfcSpaceView
    {
        /// <summary>
        /// Identifier of the space as read from the IFC file.
        /// </summary>
        string IfcUnicId { get; }
        string Name { get; }
        string FullName { get; }
        /// <summary>
        /// Контур точек в формате x, y, z. Все точки лежат в одной плоскости
        /// </summary>
        IReadOnlyList<Point3d> Countour { get; }
        /// <summary>
        /// Height of the space above the plane of Countour.
        /// </summary>
        double Height { get; }
        /// <summary>
        /// Elevation of the storey holding the space, used to place the contour vertically.
        /// </summary>
        double ElevationStorey { get; }
        string StoreyName { get; }
        string BuildingName { get; }
    }
}
