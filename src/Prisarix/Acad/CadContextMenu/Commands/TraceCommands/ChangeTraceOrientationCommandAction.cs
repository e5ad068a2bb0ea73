/*
 * Reverses the orientation of each trace in the selection by writing back the reversed value of
 * its Orientation; other objects are ignored.
 */
using System.Collections.Generic;
using System.Linq;

namespace Prisarix.Acad.CadContextMenu.Commands.TraceCommands
{
    public sealed class ChangeTraceOrientationCommandAction
    {
        public void Invoke(IReadOnlyList<IAcadObject> objects)
        {
            Guard.ThrowIf.Argument.IsNull(objects, nameof(objects));

            foreach (var trace in objects.OfType<IAcadTrace>())
            {
                trace.Orientation = trace.Orientation.Reverse();
            }
        }
    }
}
