/*
 * Four shielding-unit voltages, each paired with its numeric text label.
 */
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.Reflection;

namespace Prisarix.ObjectLib.ESN.Db.ElsEnums
{
    /// <summary>
    /// Напряжения
    /// </summary>
    [EnumAttribute(ElShieldingUnitVoltageScale.V_12, "12",
        ElShieldingUnitVoltageScale.V_24, "24",
        ElShieldingUnitVoltageScale.V_36, "36",
        ElShieldingUnitVoltageScale.V_42, "42")]
    public enum ElShieldingUnitVoltageScale
    {
        /// <summary>
        /// Implicit values run 0 to 3, so V_12 is 0, not 12.
        /// </summary>
        V_12, V_24, V_36, V_42
    }
}
