/*
 * Rejects a segment whose end points are less than 1 mm apart, so that creating and updating
 * instances skip the same segments.
 */
namespace Prisarix.RbimExchange.Import {
    using Prisarix.Geometry.Objects;
    using Prisarix.ValueObjects.Common;

    internal static class ConnectorValidator {
        private const double MinLengthOfRevitConnectorInMm = 1;
        
        internal static bool IsInvalid(Position3D firstPoint, Position3D secondPoint) {
            return firstPoint.DistanceTo(secondPoint) < Distance.FromMm(MinLengthOfRevitConnectorInMm);
        }
    }
}
