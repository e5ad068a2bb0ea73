using Prisarix.Reflection;

namespace Prisarix.ObjectLib.ESN.Db.ElsEnums
{
    /// <summary>
    /// Назначение светильника
    /// </summary>
    [EnumAttribute(ElLightingPurpouse.LP_LIGHTING, "Освещение",
        ElLightingPurpouse.LT_WORK_LIGHT, "Рабочее освещение",
        ElLightingPurpouse.LT_EMERGENCY_LIGHT, "Аварийное освещение",
        ElLightingPurpouse.LT_LIGHT_SIGN, "Световой указатель")]
    public enum ElLightingPurpouse
    {
        /// <summary>
        /// Освещение без особого назначения: аварийного режима у светильника нет
        /// </summary>
        LP_LIGHTING,

        /// <summary>
        /// Рабочее освещение
        /// </summary>
        LT_WORK_LIGHT,

        /// <summary>
        /// Аварийное освещение
        /// </summary>
        LT_EMERGENCY_LIGHT,

        /// <summary>
        /// Световой указатель (знак)
        /// </summary>
        LT_LIGHT_SIGN,

        // Members the callers name beyond the ones above.
        Outbound
    }
}
