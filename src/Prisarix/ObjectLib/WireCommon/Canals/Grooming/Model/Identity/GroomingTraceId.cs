/*
 * Identifies a grooming trace by its GlobalId, compared by value equality.
 */
using Prisarix.Acad;

namespace Prisarix.ObjectLib.WireCommon.Canals.Grooming.Model.Identity;

public sealed class GroomingTraceId : CommonId<GlobalId>
{
    public GroomingTraceId(GlobalId id) : base(id)
    {
    }
}
