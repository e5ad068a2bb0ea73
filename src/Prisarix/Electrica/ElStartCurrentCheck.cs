/*
 * Defines a check that the motor start current stays below the electromagnetic or combined release
 * current, optionally scaled by the Kmin factor. The caller sets StartCurrent, UnlinkCurrent,
 * UseKmin and Kmin, then calls Check, which sets IsValid. The string properties format the same
 * values, rounded to two decimals, for a read-only property view.
 */
using System;
using Prisarix.Extensions;
using Prisarix.Electrica.Calc.Localization;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;

namespace Prisarix.Electrica
{
    /// <summary>
    /// Проверка пускового тока
    /// </summary>
    public class ElStartCurrentCheck : ElCalcCheck
    {
        /// <summary>
        /// Коэффициент Kmin электромагнитного/комбинированного расцепителя
        /// </summary>
        public double Kmin { get; set; } = 1.0;

        /// <summary>
        /// Only the localized name and description are set here; the currents stay at zero until
        /// assigned.
        /// </summary>
        public ElStartCurrentCheck()
            : base()
        {
            CheckName = ElectricaCalcLocalizationDictionary.Im_Iпуск.GetLocalizedString();
            CheckDescription = ElectricaCalcLocalizationDictionary.ПроверкаСоответствияПусковогоТокаТокуРасцепителя.GetLocalizedString();
        }

        /// <summary>
        /// Пусковой ток
        /// </summary>
        public double StartCurrent { get; set; }

        /// <summary>
        /// Пусковой ток
        /// </summary>
        [PropertyAttribute(Text = ElectricaCalcLocalizationDictionary.Iпуск_, Category = PlatformLocalizationDictionary.Общие, Description = WireCommonLocalizationDictionary.IпускДвигателя, ReadOnly = true)]
        public string StartCurrentPrp => DoubleParser.ToString(Math.Round(StartCurrent, 2)) + " A";

        /// <summary>
        /// Ток электромагнитного/комбинированного расцепителя
        /// </summary>
        public double UnlinkCurrent { get; set; }

        /// <summary>
        /// Ток электромагнитного/комбинированного расцепителя
        /// </summary>
        [PropertyAttribute(Text = ElectricaCalcLocalizationDictionary.Iэл_расц, Category = PlatformLocalizationDictionary.Общие, Description = ElectricaCalcLocalizationDictionary.ТокЭлектромагнитногоРасцепителя, ReadOnly = true)]
        public string UnlinkCurrentPrp =>
            UseKmin
                ? string.Format(ElectricaCalcLocalizationDictionary._0__Iэл_расц____1__Kчувст___2_A.GetLocalizedString(), Math.Round(UnlinkCurrent, 2).ToInvariantString(), Kmin.ToInvariantString(), Math.Round(UnlinkCurrent * Kmin, 2))
                : DoubleParser.ToString(Math.Round(UnlinkCurrent, 2)) + " A";

        /// <summary>
        /// Кмакс
        /// </summary>
        [PropertyAttribute(Text = ElectricaCalcLocalizationDictionary.Коэф_Чувств__О_е_, Category = PlatformLocalizationDictionary.Общие, Description = ElectricaCalcLocalizationDictionary.КоэффициентЧувствительностиMin_О_е_, ReadOnly = true)]
        public string KmaxPrp => DoubleParser.ToString(Kmin);

        /// <summary>
        /// Флаг необходимости использования в расчётах коэффициента Kчувств
        /// </summary>
        public bool UseKmin { get; set; }

        /// <inheritdoc />
        public override void Check()
        {
            // When UseKmin is false the factor falls back to 1.0, so Kmin then changes neither the
            // test nor UnlinkCurrentPrp, although KmaxPrp still displays it.
            double kMin = UseKmin ? Kmin : 1.0;

            // The comparison is strict, so equal values fail. Example: StartCurrent 95,
            // UnlinkCurrent 80 and Kmin 1.25 with UseKmin give 95 < 100, which is valid; without
            // UseKmin, 95 < 80 is false, which is invalid. With every value left at zero, 0 < 0
            // fails.
            if (StartCurrent < UnlinkCurrent * kMin)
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
