/*
 * Adapter between a selection of CAD objects and the cable canal lay service.
 */
using Prisarix.ObjectLib.SCS;
using Prisarix.Acad;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.SCS;
using System.Collections.Generic;
using System.Linq;
using Guard;

namespace Prisarix.ObjectLib.WireCommon.LayCableCanal
{
    public sealed class LayCableCanalCommandAction
    {
        private readonly ICableCanalLayService _service;

        public LayCableCanalCommandAction(ICableCanalLayService service)
        {
            ThrowIf.Argument.IsNull(service, nameof(service));
            _service = service;
        }

        public void Invoke(IReadOnlyList<IAcadObject> objects)
        {
            ThrowIf.Argument.IsNull(objects, nameof(objects));
            // The OfType filter passes only IAcadContour items and silently drops all other
            // objects. The filtering is lazy, so it runs only as the service enumerates the
            // sequence.
            _service.LayCableCanal(objects.OfType<IAcadContour>());
        }
    }
}
