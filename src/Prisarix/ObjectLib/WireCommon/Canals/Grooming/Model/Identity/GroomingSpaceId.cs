/*
 * Identifies a grooming space by a non-null string, compared by value equality.
 */
using JetBrains.Annotations;

namespace Prisarix.ObjectLib.WireCommon.Canals.Grooming.Model.Identity;

public sealed class GroomingSpaceId : CommonId<string>
{
    public GroomingSpaceId([NotNull] string id) : base(id)
    {
        Guard.ThrowIf.Argument.IsNull(id);
    }
}
