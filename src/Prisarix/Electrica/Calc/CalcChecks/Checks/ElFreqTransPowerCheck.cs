/*
 * Power check that passes when the nominal power Pn is at least the computed power Pr. Callers
 * write both values, since the getters are private, and then call Check, which sets IsValid from
 * the values held at that moment. The two string properties show each value rounded to two
 * decimals in a localized format, as read-only entries in the check's property list.
 */
using Prisarix.Electrica.Calc.Localization;
using Prisarix.Electrica.Calc;
using Prisarix.Extensions;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using static System.Math;

namespace Prisarix.Electrica.Calc.CalcChecks.Checks
{
    /// <summary>
    /// Pn >= Pp
    /// </summary>
    public sealed class ElFreqTransPowerCheck : ElCalcCheck
    {
        /// <summary>
        /// Name and description are looked up in localization once, at construction, so they stay
        /// in the language that was active then.
        /// </summary>
        public ElFreqTransPowerCheck()
        {
            CheckName = ElectricaCalcLocalizationDictionary.Pn_Pр.GetLocalizedString();
            CheckDescription = ElectricaCalcLocalizationDictionary.ПроверкаСоответствияРасчетнойМощностиНоминальнойМощностиЧастотногоПреобразователя.GetLocalizedString();
        }

        /// <summary>
        /// Outside code can only write this value; only PnStr and Check read it.
        /// </summary>
        public double Pn { private get; set; }

        /// <summary>
        /// Math.Round to two decimals runs before formatting, so 7.456 shows as 7.46. The string is
        /// rebuilt on every read.
        /// </summary>
        [PropertyAttribute(
            Text = "Pn",
            Category = ElectricaCalcLocalizationDictionary.Проверка,
            Description = ElectricaCalcLocalizationDictionary.ИмяПроверки_условие,
            ReadOnly = true)]
        public string PnStr => string.Format(WireCommonLocalizationDictionary.ЗначениеП.GetLocalizedString(), DoubleParser.ToString(Round(Pn, 2), null));

        /// <summary>
        /// Uses the same write-only pattern as Pn; only PrStr and Check read it.
        /// </summary>
        public double Pr { private get; set; }

        [PropertyAttribute(
            Text = "Pp",
            Category = ElectricaCalcLocalizationDictionary.Проверка,
            Description = ElectricaCalcLocalizationDictionary.ИмяПроверки_условие,
            ReadOnly = true)]
        public string PrStr => string.Format(WireCommonLocalizationDictionary.ЗначениеП.GetLocalizedString(),
                                             DoubleParser.ToString(Round(Pr, 2), null));

        public override void Check()
        {
            // Equal values pass: Pn 5.5 and Pr 5.5 give true. A NaN on either side gives false.
            IsValid = Pn >= Pr;
        }
    }
}
