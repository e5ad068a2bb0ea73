/*
 * A load subgroup that sets its own localized display text and otherwise behaves as SgSubGroup.
 */
using System;
using Prisarix.Electrica.Calc.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.Electrica.Calc
{
    /// <summary>
    /// Подгруппа нагрузок "Санитарно-техническое оборудование"
    /// </summary>
    public class SgSanitaryware : SgSubGroup
    {
        #region Конструктор
        public SgSanitaryware()
        {
            // Runs after the base constructor, which resolves the services used later to find load
            // groups and their Kc tables.
            Text = ElectricaCalcLocalizationDictionary.Санитарнотехн_Оборудование.GetLocalizedString();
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
