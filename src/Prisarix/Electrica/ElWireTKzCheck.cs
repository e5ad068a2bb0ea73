using System;
using Prisarix.Extensions;
using Prisarix.Electrica.Calc.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;

namespace Prisarix.Electrica
{
    /// <summary>
    /// Проверка кабеля на "теплоту при КЗ"
    /// </summary>
    public class ElWireTKzCheck : ElCalcCheck
    {
        public ElWireTKzCheck()
            : base()
        {
            CheckName = ElectricaCalcLocalizationDictionary.Tдоп_Tнагр.GetLocalizedString();
            CheckDescription = ElectricaCalcLocalizationDictionary.ПроверкаНаДопустимыйНагревПриКЗ.GetLocalizedString();
        }

        /// <summary>
        /// Допустимая температура нагрева жил при КЗ
        /// </summary>
        public double TPossible { get; set; }

        /// <summary>
        /// Допустимая температура нагрева жил при КЗ
        /// </summary>
        [PropertyAttribute(Text = ElectricaCalcLocalizationDictionary.Tдоп_С_, Category = PlatformLocalizationDictionary.Общие, Description = ElectricaCalcLocalizationDictionary.ДопустимаяТемператураНагреваЖилПриКЗ, ReadOnly = true)]
        public string TPossiblePrp => DoubleParser.ToString(Math.Round(TPossible, 2)) + " C";

        /// <summary>
        /// Температура нагрева жил при КЗ
        /// </summary>
        public double THeat { get; set; }

        /// <summary>
        /// Температура нагрева жил при КЗ
        /// </summary>
        [PropertyAttribute(Text = ElectricaCalcLocalizationDictionary.Tнагр_С_, Category = PlatformLocalizationDictionary.Общие, Description = ElectricaCalcLocalizationDictionary.ТемператураНагреваЖилПриКЗ, ReadOnly = true)]
        public string THeatPrp => DoubleParser.ToString(Math.Round(THeat, 2)) + " C";

        /// <inheritdoc />
        public override void Check()
        {
            // Heating equal to the permissible temperature passes; only exceeding it fails. Both
            // default to zero, so an unfilled check passes.
            if (TPossible < THeat)
            {
                IsValid = false;
            }
            else
            {
                IsValid = true;
            }
        }
    }
}
