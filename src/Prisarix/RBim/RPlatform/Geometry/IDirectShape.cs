using System.Collections.Generic;
using Prisarix.RBim.RPlatform.General;

namespace Prisarix.RBim.RPlatform.Geometry
{
    /// <summary>
    /// Direct shape
    /// </summary>
    public interface IDirectShape : IRevitElement
    {
        /// <summary>
        /// Append shape
        /// </summary>
        /// <param name="geometryObjects">Geometry Objects</param>
        void AppendShape(IReadOnlyList<IGeometryObject> geometryObjects);
        /// <summary>
        /// Set shape
        /// </summary>
        /// <param name="geometryObjects">Geometry Objects</param>
        void SetShape(IReadOnlyList<IGeometryObject> geometryObjects);
        /// <summary>
        /// Set shape
        /// </summary>
        /// <param name="shapeBuilder">Shape builder</param>
        /// <param name="geometryObjectFactory">Geometry Object Factory</param>
        void SetShape(ITessellatedShapeBuilder shapeBuilder, IGeometryObjectFactory geometryObjectFactory);
    }
}
