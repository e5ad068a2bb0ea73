/*
 * Permits cable laying on any object that implements IScsTrace and returns false for all others;
 * the argument guard rejects null.
 */
using Prisarix.Acad;
using Prisarix.Common.Guard;
using Prisarix.SCS;
using Prisarix.Utils;

namespace Prisarix.ObjectLib.WireCommon.CaeFider.GroupRouter.AllowCableCheckers;

[Component]
internal sealed class ScsTraceLayingAllower : ICableLayingAllower
{
    public bool IsAllow(IAcadObject acadObject)
    {
        Guard.ThrowIf.Argument.IsNull(acadObject);
        return acadObject is IScsTrace;
    }
}
