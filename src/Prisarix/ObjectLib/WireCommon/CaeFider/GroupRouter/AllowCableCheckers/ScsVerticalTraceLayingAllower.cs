/*
 * Cable-laying check that answers true only for ScsVericalTrace objects and false for anything
 * else, after the guard rejects a null object.
 */
using Prisarix.Acad;
using Prisarix.Common.Guard;
using Prisarix.SCS;
using Prisarix.Utils;

namespace Prisarix.ObjectLib.WireCommon.CaeFider.GroupRouter.AllowCableCheckers;

[Component]
public sealed class ScsVerticalTraceLayingAllower: ICableLayingAllower
{
    #region Implementation of ICableLayingAllower

    public bool IsAllow(IAcadObject acadObject)
    {
        Guard.ThrowIf.Argument.IsNull(acadObject);
        return acadObject is ScsVericalTrace;
    }

    #endregion
}
