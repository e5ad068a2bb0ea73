/*
 * Accumulates tessellated faces in connected face sets, builds them, and returns the resulting
 * geometry objects through a geometry object factory.
 */
using System.Collections.Generic;

namespace Prisarix.RBim.RPlatform.Geometry
{
    public interface ITessellatedShapeBuilder
    {
        IEnumerable<IGeometryObject> GetGeometricalObjects(IGeometryObjectFactory geometryObjectFactory);
        void AddFace(ITessellatedFace face);

        void OpenConnectedFaceSet(bool isSolid);
        void CloseConnectedFaceSet();
        
        void Build();

        void Clear();
    }
}
