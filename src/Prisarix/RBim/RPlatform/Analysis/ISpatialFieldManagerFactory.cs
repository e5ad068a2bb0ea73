/*
 * Returns the spatial field manager for a view, creating it with the given measurement count when
 * needed.
 */
using Prisarix.RBim.RPlatform.General;

namespace Prisarix.RBim.RPlatform.Analysis {
    public interface ISpatialFieldManagerFactory {
        ISpatialFieldManager GetOrCreateSpatialFieldManager(IRevitView revitView, int numberOfMeasurements);
    }
}
