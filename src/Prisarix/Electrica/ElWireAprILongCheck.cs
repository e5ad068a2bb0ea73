/*
 * Defines a check that the device setting current Iinst does not exceed the cable's long-term
 * permissible current ILong. The caller fills both values and calls Check to set IsValid, while
 * ILongPrp and IinstPrp show them rounded to two decimals in amperes.
 */
using System;
using Prisarix.Extensions;
using Prisarix.Electrica.Calc.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;

namespace Prisarix.Electrica
{
    /// <summary>
    /// Проверка кабеля на "ток уставки аппарата и длительно допустимый ток кабеля Ilong"
    /// </summary>
    public class ElWireAprILongCheck : ElCalcCheck
    {
        /// <summary>
        /// Sets the localized name and description for display; no currents are assigned here.
        /// </summary>
        public ElWireAprILongCheck()
            : base()
        {
            CheckName = ElectricaCalcLocalizationDictionary.Iд_д__Ir.GetLocalizedString();
            CheckDescription = ElectricaCalcLocalizationDictionary.ПроверкаСоответствияДлительноДопустимогоТокаТокуУставки.GetLocalizedString();
        }

        /// <summary>
        /// Длительно допустимый ток
        /// </summary>
        public double ILong { get; set; }

        /// <summary>
        /// Длительно допустимый ток
        /// </summary>
        [PropertyAttribute(Text = ElectricaCalcLocalizationDictionary.Iд_д__А_, Category = PlatformLocalizationDictionary.Общие, Description = ElectricaCalcLocalizationDictionary.ДлительноДопустимыйТок, ReadOnly = true)]
        public string ILongPrp => DoubleParser.ToString(Math.Round(ILong, 2)) + " A";

        /// <summary>
        /// Ток уставки
        /// </summary>
        public double Iinst { get; set; }

        /// <summary>
        /// Ток уставки
        /// </summary>
        [PropertyAttribute(Text = ElectricaCalcLocalizationDictionary.Ir_А_, Category = PlatformLocalizationDictionary.Общие, Description = ElectricaCalcLocalizationDictionary.ТокУставки, ReadOnly = true)]
        public string IinstPrp => DoubleParser.ToString(Math.Round(Iinst, 2)) + " A";

        /// <inheritdoc />
        public override void Check()
        {
            // Equality passes here, unlike the strict comparisons in the other current checks.
            // Iinst 63 with ILong 63 is valid and 64 is not; both left at zero also pass.
            if (Iinst <= ILong)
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
