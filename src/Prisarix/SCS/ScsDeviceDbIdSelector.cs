/*
 * Tells the DbId type converter which database type to offer, using the device's DbIdType.
 */
using System;
using Prisarix.Data.UI;

namespace Prisarix.SCS
{
    public class ScsDeviceDbIdSelector: IObjectTypeSelector
    {
        private readonly ScsDevice _device;

        public ScsDeviceDbIdSelector(ScsDevice device)
        {
            _device = device;
        }

        public Type SelectType()
        {
            return _device.DbIdType;
        }
    }
}
