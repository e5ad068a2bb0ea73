/*
 * Checks that the minimum single-phase short-circuit current is high enough to trip the
 * electromagnetic release. UnlinkCurrent is multiplied by Kmax, which defaults to 1. Check passes
 * only when СurrentKzOne strictly exceeds that product. UnlinkCurrentPrp shows the release
 * current, the factor and the product through a localized template.
 */
using System;
using Prisarix.Electrica.Calc.Localization;
using Prisarix.Extensions;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using PropertyAttribute = Prisarix.Reflection.PropertyAttribute;

namespace Prisarix.Electrica;

public class ElMinKzCheck : ElCalcCheck
{
    public ElMinKzCheck()
    {
        CheckName = ElectricaCalcLocalizationDictionary.Im_Iкз1фMin.GetLocalizedString();
        CheckDescription = ElectricaCalcLocalizationDictionary.ПроверкаСоответствияМинимальногоТокаКЗТокуРасцепителя.GetLocalizedString();
    }

    public double СurrentKzOne { get; set; }

    [PropertyAttribute(Text = ElectricaCalcLocalizationDictionary.Iкз1фMin_A,
        Category = PlatformLocalizationDictionary.ПараметрыПроверки,
        Description = WireCommonLocalizationDictionary.КПопетиИОднофазныеКЗIкз1фMin, ReadOnly = true)]
    public string СurrentKzOnePrp => Math.Round(СurrentKzOne, 2).ToString() + " A";


    public double UnlinkCurrent { get; set; }

    [PropertyAttribute(Text = "Im, A",
        Category = PlatformLocalizationDictionary.ПараметрыПроверки,
        Description = ElectricaCalcLocalizationDictionary.ТокЭлектромагнитногоРасцепителя, ReadOnly = true)]
    public string UnlinkCurrentPrp => string.Format(ElectricaCalcLocalizationDictionary._0__Im____1__Kчувст___2_A.GetLocalizedString(),
        Math.Round(UnlinkCurrent, 2).ToInvariantString(), Kmax.ToInvariantString(), Math.Round(UnlinkCurrent * Kmax, 2));

    /// <summary>
    /// Defaults to 1, so an unset factor leaves the release current unscaled.
    /// </summary>
    public double Kmax { get; set; } = 1;

    [PropertyAttribute(Text = ElectricaCalcLocalizationDictionary.Коэф_Срабатывания_О_е_,
        Category = PlatformLocalizationDictionary.ПараметрыПроверки,
        Description = ElsLocalizationDictionary.КоэффициентСрабатыванияЭлектромагнитногоРасцепителя, ReadOnly = true)]
    public string KmaxPrp => Kmax.ToString();

    public override void Check()
    {
        // Example: Im of 100 A with Kmax 1.2 needs more than 120 A, and exactly 120 A fails.
        if (СurrentKzOne > UnlinkCurrent * Kmax)
        {
            IsValid = true;
            return;
        }

        IsValid = false;
    }
}
