/*
 * Decides whether the trace cut command applies to a selection. There must be exactly one selected
 * object, it must be a trace, and it must have a gutter canal child.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Prisarix.Acad;
using Prisarix.ObjectLib.WireCommon.CaeFider.Model;
using Prisarix.ObjectLib.WireCommon.ScsPanel.Shell;
using Prisarix.SCS;
using IAcadObject = Prisarix.Acad.IAcadObject;

namespace Prisarix.ObjectLib.WireCommon.CadContextMenu.CreateTraceCut;

public sealed class CreateTraceCutCommandSupportChecker
{
    public bool Support(ReadOnlyCollection<IAcadObject> objects)
    {
        Guard.ThrowIf.Argument.IsNull(objects, nameof(objects));

        if (objects.Count != 1)
        {
            return false;
        }

        var scsTrace = objects.FirstOrDefault() as IScsTrace;

        // A non-trace object leaves scsTrace null, so the null-conditional yields null and the
        // result is false.
        return scsTrace?.GetChild<ScsGutterCanal>() != null;
    }
}
