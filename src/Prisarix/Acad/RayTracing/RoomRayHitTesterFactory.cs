/*
 * Creates room ray-hit testers that all share the one model builder given at construction. Each
 * Create call builds a new tester, and with it a new model from the layer's contour and height.
 */
using Guard;
using Prisarix.Utils;

namespace Prisarix.Acad.RayTracing
{
    [Component]
    public sealed class RoomRayHitTesterFactory: IRoomRayHitTesterFactory
    {
        private readonly IRoomRayHitModelBuilder _roomRayHitModelBuilder;
        public RoomRayHitTesterFactory(IRoomRayHitModelBuilder roomRayHitModelBuilder)
        {
            // A null builder is rejected here, before any tester is created.
            ThrowIf.Argument.IsNull(roomRayHitModelBuilder, nameof(roomRayHitModelBuilder));
            _roomRayHitModelBuilder = roomRayHitModelBuilder;
        }
        public IContourRayHitTester Create(RayHitLayer parameters)
        {
            return new RoomRayHitTester(parameters, _roomRayHitModelBuilder);
        }
    }
}
