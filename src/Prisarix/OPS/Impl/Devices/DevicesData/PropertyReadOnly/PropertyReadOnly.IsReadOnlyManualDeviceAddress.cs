/*
 * Makes the device-address property read-only unless the device's address was set manually. The
 * flag is read on each access, so switching to manual mode takes effect at once.
 */
using Prisarix.Kit.Reflection;
using Prisarix.OPS.Interfaces.OpsDeviceShells;

namespace Prisarix.OPS.Impl.Devices.DevicesData.PropertyReadOnly;

public partial class PropertyReadOnly
{
    public sealed class IsReadOnlyManualDeviceAddress : IReadOnlyPropertyProvider
    {
        private readonly IOpsDevice _device;

        public IsReadOnlyManualDeviceAddress(IOpsDevice device)
        {
            _device = device;
        }

        public bool ReadOnly => !_device.DeviceAddressManualSet;
    }
}
