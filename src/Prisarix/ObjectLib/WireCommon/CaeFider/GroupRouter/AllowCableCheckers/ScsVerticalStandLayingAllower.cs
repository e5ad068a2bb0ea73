/*
 * Lets cables be laid only on ScsVerticalStand objects. The guard rejects null, and every other
 * object type gets false from IsAllow.
 */
using Prisarix.Acad;
using Prisarix.Common.Guard;
using Prisarix.ObjectLib.WireCommon.Traces.Trace;
using Prisarix.Utils;

namespace Prisarix.ObjectLib.WireCommon.CaeFider.GroupRouter.AllowCableCheckers;
[Component]
public sealed class ScsVerticalStandLayingAllower : ICableLayingAllower
{
    #region Implementation of ICableLayingAllower

    public bool IsAllow(IAcadObject acadObject)
    {
        Guard.ThrowIf.Argument.IsNull(acadObject);
        return acadObject is ScsVerticalStand;
    }

    #endregion
}
