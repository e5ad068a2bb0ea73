/*
 * Manages analysis display data on a Revit element. Adding a primitive, optionally for a face,
 * returns an int index. Registering a result returns a result index. The remove and update methods
 * then take these indices.
 */
using System.Collections.Generic;
using Prisarix.RBim.RPlatform.General;
using Prisarix.RBim.RPlatform.Geometry;

namespace Prisarix.RBim.RPlatform.Analysis {
    public interface ISpatialFieldManager : IRevitElement {
        ISpatialFieldPrimitiveManager PrimitiveManager {
            get;
        }

        int AddSpatialFieldPrimitive();

        int AddSpatialFieldPrimitive(IFace face);

        void RemoveSpatialFieldPrimitive(int primitiveIndex);

        int RegisterResult(string name, string description, string unitName);

        void UpdateSpatialFieldPrimitive(int primitiveIndex, List<ValuePoint> valuePoints, int resultIndex, IFace face);

        void UpdateSpatialFieldPrimitivePoints(int primitiveIndex, List<ValuePoint> valuePoints, int resultIndex);
    }
}
