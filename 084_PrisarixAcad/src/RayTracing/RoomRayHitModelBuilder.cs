using System.Collections.Generic;
using System.Windows.Media.Media3D;
using Guard;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.Graphic.Interfaces;
using Prisarix.Utils.Point3d;

namespace Prisarix.Acad.RayTracing
{
    using Prisarix.Utils;

    /// <summary>
    /// Builds hit-test geometry for a room contour.
    /// </summary>
    [Component]
    public sealed class RoomRayHitModelBuilder: BaseRayHitModelBuilder, IRoomRayHitModelBuilder
    {
        public RoomRayHitModelBuilder(
            Interop.NativeComponent.ICwCadDrawManager drawService,
            IMeshGeometry3DService meshGeometry3DService,
            Interop.NativeComponent.IAcadDBSetter acadDBSetter,
            ICadScaleService cadScaleService)
            : base(drawService, meshGeometry3DService, acadDBSetter, cadScaleService)
        {
        }

        /// <summary>
        /// Builds one layer of height h for the contour, placed relative to the contour's base
        /// point. A null contour throws.
        /// </summary>
        public RayHitModel CreateRayHitModel(IAcadContour contour, double h)
        {
            ThrowIf.Argument.IsNull(contour, nameof(contour));
            var models = new List<Model3D>();
            Point3d basePoint = contour.GetBasePoint();
            var parameters = new RayHitLayer(contour, h);
            AddLayerGeometry(parameters, basePoint, models);
            return new RayHitModel(models);
        }
    }
}
