/*
 * A load subgroup that differs from SgSubGroup only by its localized display text.
 */
using Prisarix.Electrica.Calc.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.Electrica.Calc
{
    /// <summary>
    /// Подгруппа нагрузок "Механическое оборудование общ. питания"
    /// </summary>
    public class SgMFood : SgSubGroup
    {
        #region Конструктор
        public SgMFood()
        {
            Text = ElectricaCalcLocalizationDictionary.Мех_еОборудование_общ_Питания_.GetLocalizedString();
        }
        #endregion
    }
}
