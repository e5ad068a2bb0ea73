/*
 * Toggles the line-type direction flag on each selected trace, so running it twice restores the
 * original state.
 */
using System.Collections.Generic;
using System.Linq;

namespace Prisarix.Acad.CadContextMenu.Commands.TraceCommands
{
    public sealed class ChangeTraceLineTypeDirectionAction
    {
        public void Invoke(IReadOnlyList<IAcadObject> objects)
        {
            Guard.ThrowIf.Argument.IsNull(objects, nameof(objects));

            // Objects that are not AcadTrace instances are skipped without error.
            foreach (var trace in objects.OfType<AcadTrace>())
            {
                trace.IsRevertLineType = !trace.IsRevertLineType;
            }
        }
    }
}
