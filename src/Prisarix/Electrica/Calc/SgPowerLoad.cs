/*
 * A load subgroup whose only own behaviour is its localized display text.
 */
using System;
using Prisarix.Electrica.Calc.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.Electrica.Calc
{
    /// <summary>
    /// Подгруппа нагрузок "Силовое и промышленное оборудование"
    /// </summary>
    public class SgPowerLoad : SgSubGroup
    {
        #region Конструктор
        /// <summary>
        /// Конструктор
        /// </summary>
        public SgPowerLoad()
        {
            // The base constructor runs first and resolves the project setting and table services,
            // so both must be registered before this subgroup is created.
            Text = ElectricaCalcLocalizationDictionary.Силовое_пром_Оборудование.GetLocalizedString();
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
