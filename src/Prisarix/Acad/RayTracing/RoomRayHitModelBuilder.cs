/*
 * Builds the ray-hit model of a room from its contour alone, treating the room as a single opaque
 * layer. CreateRayHitModel validates the contour and prepares model-only parts. The base builder
 * then adds the layer's geometry relative to the contour's base point, and the parts are turned
 * into a model.
 */
using System.Collections.Generic;
using System.Windows.Media.Media3D;
using Guard;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.Graphic.Interfaces;
using Prisarix.Utils.Point3d;

namespace Prisarix.Acad.RayTracing
{
    using Prisarix.Utils;

    [Component]
    public sealed class RoomRayHitModelBuilder: BaseRayHitModelBuilder, IRoomRayHitModelBuilder
    {
        public RoomRayHitModelBuilder(
            Interop.NativeComponent.ICwCadDrawManager drawService,
            IMeshGeometry3DService meshGeometry3DService,
            Interop.NativeComponent.IAcadDBSetter acadDBSetter,
            ICadScaleService cadScaleService,
            IPlanContourFootprintReader planContourReader)
            : base(drawService, meshGeometry3DService, acadDBSetter, cadScaleService, planContourReader)
        {
        }

        public RayHitModel CreateRayHitModel(IAcadContour contour, double h)
        {
            // A null contour is rejected before anything is built.
            ThrowIf.Argument.IsNull(contour, nameof(contour));
            var parts = RayHitModelParts.ModelsOnly();
            // The contour supplies both the base point and the layer outline, so the geometry is
            // placed against the room's own origin.
            Point3d basePoint = contour.GetBasePoint();
            // The height h becomes the layer height.
            var parameters = new RoomLayer(contour, h);
            AddLayerGeometry(parameters, basePoint, parts);
            return parts.ToModel();
        }

        /// <summary>
        /// The room itself: its walls always stop the ray, and it takes nothing off the work surface.
        /// </summary>
        private sealed class RoomLayer : RayHitLayer
        {
            public RoomLayer(IAcadContour contour, double heightMm)
                : base(contour, heightMm, isTransparent: false)
            {
            }
        }
    }
}
