using Prisarix.Piping.Common.Base;
using Prisarix.Piping.Common.Ifaces;

namespace Prisarix.Piping.Common.WaterSystems
{
    /// <summary>
    /// One water system row of the settings.
    /// </summary>
    public interface IWaterSystemSettings : IWsSystemBaseSettings
    {
        /// <summary>
        /// The system's short name for leaders; the full name when none is set.
        /// </summary>
        string ShortSystemName { get; set; }

        /// <summary>
        /// The kind of net the system carries.
        /// </summary>
        TbNetType WaterSystemType { get; set; }
    }
}
