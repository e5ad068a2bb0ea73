/*
 * Creates lighting-area contours. Each Create call asks the net factory for a new net and passes
 * it to the object factory, which builds a LightingAreaContour on that net. Both factories come
 * from the constructor, which checks them with Guard before storing them.
 */
using Prisarix.Acad;
using Prisarix.Acad.Net;
using Prisarix.ObjectLib.ESN.LumRoomData;
using Prisarix.Utils;

namespace Prisarix.Electrica.AddIn
{
    [Component]
    public sealed class LightingAreaContourFactory : ILightingAreaContourFactory
    {
        private readonly IWoObjectFactory _woObjectFactory;
        private readonly IAcadNetFactory _netFactory;

        public LightingAreaContourFactory(IWoObjectFactory woObjectFactory, IAcadNetFactory netFactory)
        {
            Guard.ThrowIf.Argument.IsNull(woObjectFactory, nameof(woObjectFactory));
            Guard.ThrowIf.Argument.IsNull(netFactory, nameof(netFactory));
            _woObjectFactory = woObjectFactory;
            _netFactory = netFactory;
        }

        public ILightingAreaContour Create()
        {
            // A net is requested on every call and never reused, so each contour gets its own.
            var net = _netFactory.NewNet();
            return _woObjectFactory.CreateContour<LightingAreaContour>(net);
        }
    }
}
