/*
 * Defines how to find or create the primitive index for a room's face;
 * SpatialFieldPrimitiveManager implements it.
 */
using Prisarix.RBim.RPlatform.General;
using Prisarix.RBim.RPlatform.Geometry;

namespace Prisarix.RBim.RPlatform.Analysis {
    public interface ISpatialFieldPrimitiveManager {
        int AddPrimitiveIfNotExist(IFace face, ISpatialFieldManager manager, RevitElementId roomId);
    }
}
