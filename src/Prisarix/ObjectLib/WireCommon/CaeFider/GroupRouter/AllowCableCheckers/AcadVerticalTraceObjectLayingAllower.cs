/*
 * Cable-laying allower that accepts only AcadVerticalTraceObject instances and rejects every other
 * object; the guard refuses a null argument.
 */
using Prisarix.Acad;
using Prisarix.Common.Guard;
using Prisarix.Utils;

namespace Prisarix.ObjectLib.WireCommon.CaeFider.GroupRouter.AllowCableCheckers;

[Component]
internal sealed class AcadVerticalTraceObjectLayingAllower : ICableLayingAllower
{
    public bool IsAllow(IAcadObject acadObject)
    {
        Guard.ThrowIf.Argument.IsNull(acadObject);
        return acadObject is AcadVerticalTraceObject;
    }
}
