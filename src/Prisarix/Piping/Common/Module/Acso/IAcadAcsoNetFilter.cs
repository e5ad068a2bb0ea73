/*
 * Declares a predicate that accepts or rejects a single CAD object.
 */
using Prisarix.Acad;

namespace Prisarix.Piping.Common.Module.Acso
{
    public interface IAcadAcsoNetFilter
    {
        bool IsValid(IAcadObject cadObject);
    }
}
