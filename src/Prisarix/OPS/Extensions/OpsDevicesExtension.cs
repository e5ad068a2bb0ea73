/*
 * Reports whether any device in the list implements IOpsDeviceWithKzProtection with
 * FireSecuritySystemType equal to Fire, stopping at the first match.
 */
using System.Collections.Generic;
using Prisarix.OPS.Db.Enums;
using Prisarix.OPS.Interfaces.OpsDeviceShells;

namespace Prisarix.OPS.Extensions
{
    public static class OpsDevicesExtension
    {
        public static bool IsFireSlot(this IReadOnlyList<IOpsDevice> devices)
        {
            Guard.ThrowIf.Argument.IsNull(devices, nameof(devices));
            foreach (var device in devices)
            {
                // Devices without that interface are skipped, so an empty list or a list without
                // such devices yields false.
                if (device is IOpsDeviceWithKzProtection kzDevice && kzDevice.FireSecuritySystemType == OpsNotifierSystemTypeEnum.Fire)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
