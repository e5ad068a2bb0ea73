/*
 * Component that creates HtSystemSetting instances and reports HtSystemSetting as its settings
 * type.
 */
using System;
using Prisarix.Piping.Common.Ifaces;
using Prisarix.Utils;
using Prisarix.Piping.Common.WaterSystems;

namespace Prisarix.Piping.Common.WaterSystems
{
    [Component]
    public class HtSystemSettingsCreator : ISystemSettingsCreator
    {
        /// <summary>
        /// Returns a new instance on each call.
        /// </summary>
        public IWsSystemBaseSettings CreateSystemSettings()
        {
            return new HtSystemSetting();
        }

        public Type GetSystemSettingsType()
        {
            return typeof (HtSystemSetting);
        }
    }
}
