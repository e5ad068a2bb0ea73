/*
 * A load subgroup that only sets its localized text; grouping and Kc selection are inherited from
 * SgSubGroup.
 */
using System;
using Prisarix.Electrica.Calc.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.Electrica.Calc
{
    /// <summary>
    /// Подгруппа нагрузок "Резервное оборудование"
    /// </summary>
    public class SgEmergencyReserve : SgSubGroup
    {
        #region Конструктор

        /// <summary>
        /// Конструктор
        /// </summary>
        public SgEmergencyReserve()
        {
            // The base constructor runs first and resolves the project setting and table services,
            // so both must be registered before this subgroup is created.
            Text = ElectricaCalcLocalizationDictionary.РезервноеОборудование.GetLocalizedString();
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
