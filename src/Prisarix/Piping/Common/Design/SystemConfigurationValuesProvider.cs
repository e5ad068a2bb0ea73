/*
 * Fills the converter's value list with water system configuration names. It resolves
 * IWaterSystemConfigurationService from the platform container on every call, ignores the passed
 * object and returns the service's list.
 */
using System.Collections.Generic;
using Prisarix.Piping.Common.Ifaces;
using Prisarix.Studio;
using Prisarix.Utils;

namespace Prisarix.Piping.Common.Design
{
    public sealed class SystemConfigurationValuesProvider : ValueListConverter<object, string>
    {
        protected override List<string> GetValues(object objects)
        {
            var systemConfigurationService = CwPlatform.ResolveNotNull<IWaterSystemConfigurationService>();
            return systemConfigurationService.GetWaterSystemConfigurationNames();
        }
    }
}
