/*
 * Defines a check that the calculated current Icalc lies strictly inside a starter's non-operation
 * range between IStarterMin and IStarterMax. The caller assigns the three currents and calls
 * Check, which sets IsValid. The Prp properties render each value rounded to two decimals with an
 * ampere suffix for read-only display.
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
    /// Проверка пускателя
    /// </summary>
    public class ElStarterCheck : ElCalcCheck
    {
        /// <summary>
        /// Only the localized name and description are set here; the bounds and Icalc stay zero
        /// until assigned, so Check must be called after assignment.
        /// </summary>
        public ElStarterCheck()
            : base()
        {
            CheckName = ElectricaCalcLocalizationDictionary.Пуск_ль__Imin_Iр_Imax_.GetLocalizedString();
            CheckDescription = ElectricaCalcLocalizationDictionary.ПроверкаСоответствияРасчетногоТокаВерхнейИНижнейГраницыТокаНесрабатыванияПускателя.GetLocalizedString();
        }

        /// <summary>
        /// Верхняя граница диапазона несрабатывания. Max
        /// </summary>
        public double IStarterMax { get; set; }

        /// <summary>
        /// Верхняя граница диапазона несрабатывания. Max
        /// </summary>
        [PropertyAttribute(Text = ElectricaCalcLocalizationDictionary.Imax_А, Category = PlatformLocalizationDictionary.Общие, Description = ElectricaCalcLocalizationDictionary.ВерхняяГраницаДиапазонаНесрабатыванияПускателя_А, ReadOnly = true)]
        public string IStarterMaxPrp => DoubleParser.ToString(Math.Round(IStarterMax, 2)) + " A";

        /// <summary>
        /// Нижняя граница диапазона несрабатывания. Min
        /// </summary>
        public double IStarterMin { get; set; }

        /// <summary>
        /// Нижняя граница диапазона несрабатывания. Min
        /// </summary>
        [PropertyAttribute(Text = ElectricaCalcLocalizationDictionary.Imin_А, Category = PlatformLocalizationDictionary.Общие, Description = ElectricaCalcLocalizationDictionary.НижняяГраницаДиапазонаНесрабатыванияПускателя_А, ReadOnly = true)]
        public string IStarterMinPrp => DoubleParser.ToString(Math.Round(IStarterMin, 2)) + " A";

        /// <summary>
        /// Расчетный ток (номинальный ток кабеля)
        /// </summary>
        public double Icalc { get; set; }

        /// <summary>
        /// Расчетный ток (номинальный ток кабеля)
        /// </summary>
        [PropertyAttribute(Text = WireCommonLocalizationDictionary.IрCosφШрИр, Category = PlatformLocalizationDictionary.Общие, Description = ElectricaCalcLocalizationDictionary.Расчетный_номинальныйТок, ReadOnly = true)]
        public string IcalcPrp => DoubleParser.ToString(Math.Round(Icalc, 2)) + " A";

        /// <inheritdoc />
        public override void Check()
        {
            // Both bounds are exclusive. With Min 10 and Max 25, an Icalc of 10 or 25 is invalid
            // and 18 is valid. If Min is above Max, or all values are left at zero, no Icalc can
            // pass.
            if (IStarterMin < Icalc && Icalc < IStarterMax)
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
