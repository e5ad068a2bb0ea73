using System;
using Prisarix.Reflection;

namespace Prisarix.ObjectLib.ESN.Db.DbImpl
{
    /// <summary>
    /// Типы напряженйи
    /// </summary>
    [Flags]
    [EnumAttribute(RatedNetVoltageType.Voltage380220, "380/220",
        RatedNetVoltageType.Voltage660380, "660/380")]
    public enum RatedNetVoltageType
    {
        /// <summary>
        /// 380/220 В
        /// </summary>
        Voltage380220 = 1,

        /// <summary>
        /// 660/380 В
        /// </summary>
        Voltage660380 = 1 << 1,

        // Members the callers name beyond the ones above.
        Voltage220380 = 4,
        Voltage380690 = 8
    }
}
