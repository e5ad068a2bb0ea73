using Prisarix.Reflection;
using Prisarix.ObjectLib.ESN.Db.Localization;

namespace Prisarix.ObjectLib.ESN.Db.ElsEnums
{
    /// <summary>
    /// Типы установок тока КЗ
    /// </summary>
    [EnumAttribute(ElInstantKzCurrentChoiseEnum.BY_MULTIPLICITY, ElsLocalizationDictionary.ПоКратности_Ki_,
        ElInstantKzCurrentChoiseEnum.BY_CURRENT, ElsLocalizationDictionary.ПоТоку_Ii_)]
    public enum ElInstantKzCurrentChoiseEnum
    {
        /// <summary>
        /// Chooses whether the instant short-circuit setting is entered as a multiple Ki or as a
        /// current Ii.
        /// </summary>
        BY_MULTIPLICITY,
        BY_CURRENT,

        // Members the callers name beyond the ones above.
        ByKz
    }
}
