/*
 * A load subgroup that sets its own localized display text and otherwise behaves as SgSubGroup.
 */
using System;
using Prisarix.Electrica.Calc.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.Electrica.Calc
{
    /// <summary>
    /// Подгруппа нагрузок "Холодильное оборудование"
    /// </summary>
    public class SgFridgeCond : SgSubGroup
    {
        #region Конструктор
        public SgFridgeCond()
        {
            // The base constructor has already resolved the project setting and table services by
            // the time the text is set.
            Text = ElectricaCalcLocalizationDictionary.Хол_Об_ниеСистемКонд_.GetLocalizedString();
        }
        #endregion

        #region Функции

        #region Общие

        /// <summary>
        /// Очистить подгруппу
        /// </summary>
        internal void Clear()
        {
            throw new Exception("The method or operation is not implemented.");
        }
        #endregion

        #endregion
    }
}
