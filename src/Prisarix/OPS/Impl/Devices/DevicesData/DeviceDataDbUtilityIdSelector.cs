/*
 * Lets a property editor choose an object type at run time by returning DbUtilityIdType from the
 * OpsDeviceData given at construction, read again on each SelectType call.
 */
using Prisarix.Data.UI;
using System;

namespace Prisarix.OPS.Impl.Devices.DevicesData
{
    public class DeviceDataDbUtilityIdSelector : IObjectTypeSelector
    {
        private readonly OpsDeviceData _deviceData;

        public DeviceDataDbUtilityIdSelector(OpsDeviceData deviceData)
        {
            Guard.ThrowIf.Argument.IsNull(deviceData, nameof(deviceData));
            _deviceData = deviceData;
        }

        public Type SelectType()
        {
            return _deviceData.DbUtilityIdType;
        }
    }
}
