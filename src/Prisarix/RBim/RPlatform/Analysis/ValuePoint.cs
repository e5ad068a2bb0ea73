/*
 * Immutable analysis sample: a 3D position and its value; lists of these feed the update methods
 * of ISpatialFieldManager.
 */
using Prisarix.Geometry.Objects;

namespace Prisarix.RBim.RPlatform.Analysis {
    public sealed class ValuePoint {
        public ValuePoint(Point3D position, double value) {
            Position = position;
            Value = value;
        }

        public Point3D Position {
            get;
        }

        public double Value {
            get;
        }
    }
}
