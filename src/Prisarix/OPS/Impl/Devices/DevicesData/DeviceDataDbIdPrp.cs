/*
 * Lets a property editor choose an object type at run time by reading DbIdPrpType from the
 * OpsDeviceData given at construction, which must not be null.
 */
using Prisarix.Data.UI;
using System;

namespace Prisarix.OPS.Impl.Devices.DevicesData
{
    public class DeviceDataDbIdPrp : IObjectTypeSelector
    {
        private readonly OpsDeviceData _deviceData;

        public DeviceDataDbIdPrp(OpsDeviceData deviceData)
        {
            Guard.ThrowIf.Argument.IsNull(deviceData, nameof(deviceData));
            _deviceData = deviceData;
        }

        public Type SelectType()
        {
            return _deviceData.DbIdPrpType;
        }
    }
}
