/*
 * A read-only rule for the battery-count property. It asks the injected
 * BrineRiaReadOnlyBatteryCountProvider on every read, so the answer follows that provider's
 * current state.
 */
using Prisarix.Kit.Reflection;
using Prisarix.OPS.Interfaces;

namespace Prisarix.OPS.Impl.Devices.DevicesData.PropertyReadOnly;

public partial class PropertyReadOnly
{
    public sealed class IsReadOnlyBatteryCount : IReadOnlyPropertyProvider
    {
        private readonly BrineRiaReadOnlyBatteryCountProvider _count;

        public IsReadOnlyBatteryCount(BrineRiaReadOnlyBatteryCountProvider count)
        {
            _count = count;
        }

        public bool ReadOnly => _count.IsReadOnlyBatteryCount;
    }
}
