using System;
using Prisarix.Extensions;
using Prisarix.Electrica.Calc.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;

namespace Prisarix.Electrica
{
    /// <summary>
    /// Проверка Inom УЗО и Iуст тер. расц. и ном. тока рубильника
    /// </summary>
    public class ElUzoInomCheck : ElCalcCheck
    {
        public ElUzoInomCheck()
            : base()
        {
            // No description is assigned here, so this check keeps whatever default the base class
            // provides.
            CheckName = ElectricaCalcLocalizationDictionary.Inom_узо__Iуст_т_р__Inom_руб_.GetLocalizedString();
        }

        /// <summary>
        /// Номинальный ток УЗО
        /// </summary>
        public double Inom { get; set; }

        /// <summary>
        /// Номинальный ток УЗО
        /// </summary>
        [PropertyAttribute(Text = "Inom", Category = PlatformLocalizationDictionary.Общие, Description = ElectricaCalcLocalizationDictionary.НоминальныйТокУЗО, ReadOnly = true)]
        public string InomPrp => DoubleParser.ToString(Math.Round(Inom, 2)) + " A";

        /// <summary>
        /// Ток уставки
        /// </summary>
        public double Iinst { get; set; }

        /// <summary>
        /// Ток уставки
        /// </summary>
        [PropertyAttribute(Text = ElectricaCalcLocalizationDictionary.Iуст_Т_р_Inom_руб_, Category = PlatformLocalizationDictionary.Общие, Description = ElectricaCalcLocalizationDictionary.ТокУставкиТепл_Расц_Ном_ТокРубильника_, ReadOnly = true)]
        public string IinstPrp => DoubleParser.ToString(Math.Round(Iinst, 2)) + " A";

        /// <inheritdoc />
        public override void Check()
        {
            // Equality passes: the RCD rating may match the setting current exactly, but must not
            // be below it.
            if (Inom >= Iinst)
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
