/*
 * Accepts a selection only if it has at least one object and every object is a trace; the Count
 * test is needed because All returns true for an empty list.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Utils;

namespace Prisarix.Acad.CadContextMenu.Commands.TraceCommands
{
    public sealed class ChangeTraceLineTypeDirectionCadSupportChecker
    {
        public bool Support(IReadOnlyList<IAcadObject> objects)
        {
            Guard.ThrowIf.Argument.IsNull(objects, nameof(objects));

            return objects.Count != 0 &&
                   objects.All(o => o is IAcadTrace);
        }
    }
}
