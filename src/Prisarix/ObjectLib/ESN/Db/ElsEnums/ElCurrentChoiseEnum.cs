using Prisarix.Reflection;
using Prisarix.ObjectLib.ESN.Db.Localization;

namespace Prisarix.ObjectLib.ESN.Db.ElsEnums
{
    /// <summary>
    /// Способ задания уставки расцепителя: кратностью Km, током Im или типом
    /// времятоковой характеристики (A/B/C/D...).
    /// </summary>
    [EnumAttribute(ElCurrentChoiseEnum.BY_MULTIPLICITY, ElsLocalizationDictionary.ПоКратности_Km_,
        ElCurrentChoiseEnum.BY_CURRENT, ElsLocalizationDictionary.ПоТоку_Im_,
        ElCurrentChoiseEnum.BY_CURVE, ElsLocalizationDictionary.ПоТипу_A_B_C_D____)]
    public enum ElCurrentChoiseEnum
    {
        /// <summary>
        /// По кратности (Km)
        /// </summary>
        BY_MULTIPLICITY,

        /// <summary>
        /// По току (Im)
        /// </summary>
        BY_CURRENT,

        /// <summary>
        /// По типу характеристики (A/B/C/D...)
        /// </summary>
        BY_CURVE,

        // Members the callers name beyond the ones above.
        Characteristic,
        SEVERAL_RELEASE_MODE,
        Unregulated,
        byReleaseScale,
        FixedRelay
    }
}
