/*
 * Holds a contour's curves together with their plane and a colour. The constructor rejects null
 * for each of the three, and the values cannot be changed afterwards.
 */
namespace Prisarix.RbimExchange.Import {
    using System.Collections.Generic;
    using Prisarix.EBimSerializer.Serialize;
    using Prisarix.RBim.RPlatform.Geometry;

    public sealed class ContourData {
        public ContourData(IReadOnlyList<ICurve> contour, IPlane plane, Color color) {
            Guard.ThrowIf.Argument.IsNull(contour, nameof(contour));
            Guard.ThrowIf.Argument.IsNull(plane, nameof(plane));
            Guard.ThrowIf.Argument.IsNull(color, nameof(color));
            Contour = contour;
            Plane = plane;
            Color = color;
        }

        public IReadOnlyList<ICurve> Contour { get; }
        public IPlane Plane { get; }
        public Color Color { get; }
    }
}
