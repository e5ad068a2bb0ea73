/*
 * A load subgroup whose only own behaviour is its localized display text.
 */
using System;
using Prisarix.Electrica.Calc.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.Electrica.Calc
{
    /// <summary>
    /// Подгруппа нагрузок "Холодильное оборудование"
    /// </summary>
    public class SgFridge : SgSubGroup
    {
        #region Конструктор
        public SgFridge()
        {
            // Runs after the base constructor, which resolves the project setting and table
            // services needed for Kc selection.
            Text = ElectricaCalcLocalizationDictionary.ХолодильноеОборудование.GetLocalizedString();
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
