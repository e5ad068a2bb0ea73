/*
 * Declares a flag telling whether the battery count is read-only; its attribute sets Visible to
 * false.
 */
using Prisarix.Reflection;

namespace Prisarix.OPS.Interfaces
{
    public interface BrineRiaReadOnlyBatteryCountProvider
    {
        [Property(Visible = false, Name = "IsReadOnlyBatteryCount")]
        bool IsReadOnlyBatteryCount { get; }
    }
}
