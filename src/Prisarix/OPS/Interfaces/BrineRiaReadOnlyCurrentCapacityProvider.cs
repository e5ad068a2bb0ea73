/*
 * Declares a flag telling whether the current capacity is read-only; its attribute sets Visible to
 * false.
 */
using Prisarix.Reflection;

namespace Prisarix.OPS.Interfaces
{
    public interface BrineRiaReadOnlyCurrentCapacityProvider
    {
        [Property(Name = "IsReadOnlyCurrentCapacity", Visible = false)]
        bool IsReadOnlyCurrentCapacity { get; }
    }
}
