/*
 * A load subgroup that only supplies its localized display text; everything else comes from
 * SgSubGroup.
 */
using Prisarix.Electrica.Calc.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.Electrica.Calc
{
    /// <summary>
    /// Подгруппа нагрузок "Технологическое оборудование общ. питания"
    /// </summary>
    public class SgFood : SgSubGroup
    {
        #region Конструктор
        public SgFood()
        {
            Text = ElectricaCalcLocalizationDictionary.Техн_еОборудование_общ_Питания_.GetLocalizedString();
        }
        #endregion
    }
}
