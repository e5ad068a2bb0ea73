/*
 * Defines a check that the calculated current, multiplied by the reserve factor Ksafe, stays
 * strictly below the cable's long-term permissible current ILong. Ksafe defaults to 1.0, which
 * applies no reserve. IcalcPrp and KsafeProp present the reserve for display, and KsafeProp
 * carries a dynamic filter attribute naming IsSafetyCoefficient. Callers set the values, then call
 * Check to set IsValid.
 */
using System;
using System.Text;
using Prisarix.CAE.Localization;
using Prisarix.Extensions;
using Prisarix.Kit.Reflection;
using static Prisarix.Electrica.Calc.CalcChecks.Checks.PropertyVisible.PropertyVisible;
using Prisarix.Electrica.Calc.Localization;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Electrica.Calc.CalcChecks.Checks.PropertyVisible;
using WireCommonLocalizationDictionary = Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary;

namespace Prisarix.Electrica
{
    /// <summary>
    /// Проверка кабеля на "длительно допустимый ток кабеля Ilong и расчетный ток Icalc"
    /// </summary>
    public sealed class ElWireIlongCheck : ElCalcCheck, IElWireIlongCheck
    {
        /// <summary>
        /// Кзап
        /// </summary>
        public double Ksafe { get; set; } = 1.0;

        /// <summary>
        /// Only the localized name and description are set here; ILong and Icalc stay zero until
        /// assigned.
        /// </summary>
        public ElWireIlongCheck()
            : base()
        {
            CheckName = ElectricaCalcLocalizationDictionary.Iд_д__Iр.GetLocalizedString();
            CheckDescription = ElectricaCalcLocalizationDictionary.ПроверкаСоответствияДлительноДопустимогоТокаРасчетномуТоку.GetLocalizedString();
        }

        /// <summary>
        /// Длительно допустимый ток
        /// </summary>
        public double ILong { get; set; }

        /// <summary>
        /// Длительно допустимый ток
        /// </summary>
        [PropertyOrder(100)]
        [PropertyAttribute(Text = ElectricaCalcLocalizationDictionary.Iд_д__А, Category = PlatformLocalizationDictionary.Общие, Description = ElectricaCalcLocalizationDictionary.ДлительноДопустимыйТок, ReadOnly = true)]
        public string ILongPrp => DoubleParser.ToString(Math.Round(ILong, 2)) + " A";

        /// <summary>
        /// Расчетный ток (номинальный ток кабеля)
        /// </summary>
        public double Icalc { get; set; }

        /// <summary>
        /// Расчетный ток (номинальный ток кабеля)
        /// </summary>
        [PropertyOrder(101)]
        [PropertyAttribute(Text = ElectricaCalcLocalizationDictionary.Iр__А, Category = PlatformLocalizationDictionary.Общие, Description = ElectricaCalcLocalizationDictionary.Расчетный_номинальныйТокКабеля, ReadOnly = true)]
        public string IcalcPrp
        {
            get
            {
                var str = new StringBuilder();
                // The base text always holds Icalc rounded to two decimals; the reserve parts can
                // only be appended after it.
                str.Append(string.Format(ElectricaCalcLocalizationDictionary._0__Iр_.GetLocalizedString(), DoubleParser.ToString(Math.Round(Icalc, 2))));
                // Only a factor above 1.0 counts as a reserve, so at exactly 1.0 the text shows
                // Icalc alone. Example: Icalc 40 and Ksafe 1.2 append the factor 1.2 and the
                // reserved current 48, and KsafeProp then reads (1.2 - 1.0) * 100, that is 20 %.
                if (Ksafe > 1.0)
                {
                    str.AppendFormat(ElectricaCalcLocalizationDictionary.__0__Кзап__.GetLocalizedString(), DoubleParser.ToString(Ksafe));
                    str.Append(string.Format(WireCommonLocalizationDictionary._0__Iрзап_.GetLocalizedString(), DoubleParser.ToString(Math.Round(Icalc * Ksafe, 2))));
                }
                return str.ToString();
            }
        }

        /// <summary>
        /// Кзап
        /// </summary>
        [DynamicPropertyFilter(typeof(IsSafetyCoefficient))]
        [PropertyOrder(102)]
        [PropertyAttribute(Text = ElectricaCalcLocalizationDictionary.Кзап___, Category = PlatformLocalizationDictionary.Общие, Description = CaeProjectLocalizationDictionary.КоэффициентЗапасаПоДополнительнойМощности, ReadOnly = true)]
        public string KsafeProp => DoubleParser.ToString((Ksafe - 1.0) * 100.0) + " %";

        /// <inheritdoc />
        public override void Check()
        {
            // The reserved current must be strictly below ILong. Example: Icalc 40, Ksafe 1.2 and
            // ILong 50 give 48 < 50, which is valid; with ILong 48 the check fails.
            if (Icalc * Ksafe < ILong)
            {
                IsValid = true;
            }
            else
            {
                IsValid = false;
            }
        }
    }
}
