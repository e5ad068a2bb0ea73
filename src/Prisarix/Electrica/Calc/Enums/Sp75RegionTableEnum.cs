using Prisarix.Electrica;
using Prisarix.ObjectLib.ESN.Db.Localization;

namespace Prisarix.Electrica.Calc.Enums
{
    /// <summary>
    /// Вариант выбора региона для таблицы 7.5 СП 256.1325800.2016 (глава "рекомендации").
    /// </summary>
    [Reflection.Enum(Sp75RegionTableEnum.P751, ElsLocalizationDictionary.P_7_5_1, Sp75RegionTableEnum.P752, ElsLocalizationDictionary.P_7_5_2, Sp75RegionTableEnum.Custom, ElsLocalizationDictionary.P_7_5_3)]
    public enum Sp75RegionTableEnum
    {
        /// <summary>
        /// These are implicit values from 0, so P751 is the default.
        /// </summary>
        P751,
        P752,
        Custom
    }
}
