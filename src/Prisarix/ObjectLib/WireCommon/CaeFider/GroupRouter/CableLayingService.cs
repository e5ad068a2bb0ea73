/*
 * Decides whether a cable may be installed on a drawing object by asking a list of injected
 * allowers; installation is allowed once any allower accepts the object.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.ModuleBase;
using Prisarix.ObjectLib.WireCommon.CaeFider.GroupRouter.AllowCableCheckers;
using Prisarix.SCS;
using Prisarix.Utils;

namespace Prisarix.ObjectLib.WireCommon.CaeFider.GroupRouter
{
    [Component]
    internal sealed class CableLayingService : ICableLayingService
    {
        private readonly IReadOnlyList<ICableLayingAllower> _allowCableCheckers;

        public CableLayingService(
            IReadOnlyList<ICableLayingAllower> allowCableCheckers)
        {
            Guard.ThrowIf.Argument.IsNull(allowCableCheckers, nameof(allowCableCheckers));
            _allowCableCheckers = allowCableCheckers;
        }

        public bool IsAllowInstallCable(IAcadObject acadObject)
        {
            Guard.ThrowIf.Argument.IsNull(acadObject, nameof(acadObject));

            // Any stops at the first allower that returns true, and an empty allower list gives
            // false.
            return _allowCableCheckers.Any(a => a.IsAllow(acadObject));
        }
    }
}
