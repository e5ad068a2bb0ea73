using System.Collections.Generic;

namespace Prisarix.RBim.RPlatform.Geometry
{
    /// <summary>
    /// Boolean operations
    /// </summary>
    public interface IBooleanOperations
    {
        /// <summary>
        /// Union
        /// </summary>
        /// <param name="first">Solid</param>
        /// <param name="second">Solid</param>
        /// <returns>
        /// Solid
        /// </returns>
        ISolid Union(ISolid first, ISolid second);

        /// <summary>
        /// Union
        /// </summary>
        /// <param name="solids">Solids</param>
        /// <returns>
        /// Solids
        /// </returns>
        IEnumerable<ISolid> Union(IReadOnlyCollection<ISolid> solids);
        /// <summary>
        /// Intersection
        /// </summary>
        /// <param name="first">Solid</param>
        /// <param name="second">Solid</param>
        /// <returns>
        /// Solid
        /// </returns>
        ISolid Intersect(ISolid first, ISolid second);
        /// <summary>
        /// Difference
        /// </summary>
        /// <param name="first">Solid</param>
        /// <param name="second">Solid</param>
        /// <returns>
        /// Solid
        /// </returns>
        ISolid Difference(ISolid first, ISolid second);
        /// <summary>
        /// Cut with half Space 
        /// </summary>
        /// <param name="solid">Solid</param>
        /// <param name="plane">Plane</param>
        /// <returns>
        /// Solid
        /// </returns>
        ISolid CutWithHalfSpace(ISolid solid, IPlane plane);
    }
}
