/*
 * A load subgroup that sets its own localized display text and otherwise behaves as SgSubGroup.
 */
using System;
using Prisarix.ObjectLib.SP130.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.Electrica.Calc
{
    /// <summary>
    /// Подгруппа нагрузок "Электрооборудование встраиваемое"
    /// </summary>
    public class SgOven : SgSubGroup
    {
        #region Конструктор
        public SgOven()
        {
            // The base constructor runs first and resolves the project setting and table services
            // used for Kc selection.
            Text = Sp130LocalizationDictionary.Электрооборудование_встраиваемое.GetLocalizedString();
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
