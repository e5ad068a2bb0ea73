/*
 * A load subgroup that differs from SgSubGroup only by its localized display text, inheriting all
 * grouping and Kc selection.
 */
using Prisarix.Electrica.Calc.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.Electrica.Calc
{
    /// <summary>
    /// Подгруппа нагрузок "Посудомоечные машины общ. питания"
    /// </summary>
    public class SgDishWasher : SgSubGroup
    {
        #region Конструктор
        public SgDishWasher()
        {
            Text = ElectricaCalcLocalizationDictionary.ПосудомоечныеМашины_общ_Питания_.GetLocalizedString();
        }
        #endregion
    }
}
