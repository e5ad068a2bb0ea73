/*
 * Gives a yes-or-no answer for one drawing object, and each implementation supplies the rule.
 */
using Prisarix.Acad;

namespace Prisarix.ObjectLib.WireCommon.CaeFider.GroupRouter.AllowCableCheckers;

internal interface ICableLayingAllower
{
    bool IsAllow(IAcadObject acadObject);
}
