/*
 * A load subgroup with its own localized text whose demand coefficient is fixed at 1.
 */
using System;
using Prisarix.ObjectLib.SP130.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.Electrica.Calc
{
    /// <summary>
    /// Подгруппа нагрузок "Аварийное противопожарное освещение"
    /// </summary>
    public class SgEmergencyFire : SgSubGroup
    {

        #region Конструктор

        public SgEmergencyFire()
        {
            Text = Sp130LocalizationDictionary.Аварийное_противопожарное_освещение.GetLocalizedString();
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

        #region Переопределяемые
        /// <summary>
        /// Returns 1 whatever the count or installed power, bypassing the manual value and the
        /// table lookups of SgSubGroup.GetKc, so no current scope is consulted.
        /// </summary>
        protected override double GetKc(int consumersCount, double pinst)
        {
            return 1;
        }
        #endregion

        #endregion
    }
}
