/*
 * Decides whether a device's address property is shown, from the kind of Db object the device
 * holds. A Db that is an address device with type None hides it, a multiple-address Db shows it,
 * and anything else, a null Db included, hides it.
 */
using Prisarix.Kit.Reflection;
using Prisarix.OPS.Enums;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Db.Interfaces;
using Prisarix.OPS.Db.Enums;

namespace Prisarix.OPS.Impl.PropertyVisible
{
    public sealed class DeviceAddressPropertyFilter : IFilterPropertyProvider
    {
        private readonly IOpsDevice _opsDevice;
        
        public DeviceAddressPropertyFilter(IOpsDevice opsDevice)
        {
            Guard.ThrowIf.Argument.IsNull(opsDevice, nameof(opsDevice));

            _opsDevice = opsDevice;
        }
        
        private bool IsVisible()
        {
            // This test runs first, so a Db that is both kinds but has type None stays hidden.
            if (_opsDevice.Db is IAddressDevice { AddressType: OpsAddressAnnunciatorTypeEnum.None })
                return false;

            if (_opsDevice.Db is IMultipleAddressDevice)
                return true;

            return false;
        }

        public bool Visible => IsVisible();
    }
}
