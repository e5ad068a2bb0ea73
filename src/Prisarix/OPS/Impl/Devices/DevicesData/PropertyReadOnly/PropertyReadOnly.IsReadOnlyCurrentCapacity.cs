/*
 * A read-only rule for the current-capacity property. It asks the injected
 * BrineRiaReadOnlyCurrentCapacityProvider on every read, so the answer follows that provider's
 * current state.
 */
using Prisarix.Kit.Reflection;
using Prisarix.OPS.Interfaces;

namespace Prisarix.OPS.Impl.Devices.DevicesData.PropertyReadOnly;

public partial class PropertyReadOnly
{
    public sealed class IsReadOnlyCurrentCapacity : IReadOnlyPropertyProvider
    {
        private readonly BrineRiaReadOnlyCurrentCapacityProvider _capacity;

        public IsReadOnlyCurrentCapacity(BrineRiaReadOnlyCurrentCapacityProvider capacity)
        {
            _capacity = capacity;
        }

        public bool ReadOnly => _capacity.IsReadOnlyCurrentCapacity;
    }
}
