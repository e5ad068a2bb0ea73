/*
 * Decides whether a complex lock command applies to a selection. It returns true only when the
 * selection is non-empty, holds no schema object, consists solely of complexes, and every
 * complex's IsSingleGripMode differs from the requested mode.
 */
using Prisarix.Extensions;
using System.Collections.ObjectModel;
using System.Linq;

namespace Prisarix.Acad.CadContextMenu.Commands.ComplexCommands;

public sealed class ComplexLockCommandsSupportChecker
{
    public bool Support(ReadOnlyCollection<IAcadObject> objects,
                        bool                            isSingleGripMode)
    {
        Guard.ThrowIf.Argument.IsNull(objects);
        var isEmpty = objects.IsEmpty();
        var containSchemaObject = objects.Any(o => o is ISchemaObject);
        var isAllComplexes = objects.All(o => o is IAcadComplex);
        // Example: with the requested mode true, two complexes flagged false and false give true,
        // while one flag of true gives false. Non-complexes become null and count as not matching,
        // but isAllComplexes already rejects them.
        var allComplexesNotMatchedGripMode = objects.Select(o => o as IAcadComplex)
                                                    .All(a => a?.IsSingleGripMode != isSingleGripMode);

        return !isEmpty && !containSchemaObject &&
               isAllComplexes && allComplexesNotMatchedGripMode;
    }
}
