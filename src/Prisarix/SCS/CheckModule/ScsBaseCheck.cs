/*
 * Base for the SCS checks. It adds only GetName, which labels workplaces in messages by MarkName
 * and every other object by TitleName.
 */
using Prisarix.Acad;
using Prisarix.Acad.Net;
using Prisarix.CAE.ChecksLib;
using Prisarix.ObjectLib.WireCommon.Module.Checks;

namespace Prisarix.SCS.CheckModule;

public class ScsBaseCheck : CaeBaseCheck
{
    protected ScsBaseCheck(IAcadNet net) : base(net)
    {
    }

    protected string GetName(IAcadObject obj)
    {
        if (obj is ScsWorkPlace wp)
            return wp.MarkName;

        return obj.TitleName;
    }
}
