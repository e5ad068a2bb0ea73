/*
 * Sets the grip-mode flag on each complex in a selection; the lock and unlock commands both run
 * it, passing true and false respectively.
 */
using Prisarix.Extensions;
using System.Collections.Generic;
using System.Linq;

namespace Prisarix.Acad.CadContextMenu.Commands.ComplexCommands;

public sealed class ComplexLockCommandsAction
{
    public void Invoke(IReadOnlyList<IAcadObject> objects, bool isSingleGripMode)
    {
        Guard.ThrowIf.Argument.IsNull(objects);
        // Objects that are not complexes are skipped silently.
        objects.OfType<IAcadComplex>()
               .ForEach(o => { o.IsSingleGripMode = isSingleGripMode; });
    }
}
