/*
 * Checks that a switch's nominal current is not below the load current. Both values are displayed
 * rounded to two decimals with an ampere suffix. Check passes when Current is at most
 * CurrentNominal.
 */
using System;
using Prisarix.Electrica.Calc.Localization;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using PropertyAttribute = Prisarix.Reflection.PropertyAttribute;

namespace Prisarix.Electrica;

public class ElNominalCurrentCheck : ElCalcCheck
{
    public ElNominalCurrentCheck()
    {
        CheckName = ElectricaCalcLocalizationDictionary.In_Iр.GetLocalizedString();
        CheckDescription = ElectricaCalcLocalizationDictionary.ПроверкаСоответствияНоминальногоТокаРасчетному.GetLocalizedString();
    }

    public double CurrentNominal { get; set; }

    [PropertyAttribute(Text = ElectricaCalcLocalizationDictionary.Iном__А_,
        Category = PlatformLocalizationDictionary.ПараметрыПроверки,
        Description = ElectricaCalcLocalizationDictionary.НоминальныйТокРубильника, ReadOnly = true),
     PropertyOrder(100)]
    public string CurrentInstPrp => Math.Round(CurrentNominal, 2).ToString() + " A";


    public double Current { get; set; }

    [PropertyAttribute(Text = ElsLocalizationDictionary.ТокНагрузки_A,
        Category = PlatformLocalizationDictionary.ПараметрыПроверки,
        Description = ElsLocalizationDictionary.ТокНагрузки_ПотребляемыйЭЛУстановокТок, ReadOnly = true),
     PropertyOrder(101)]
    public string CurrentPrp => Math.Round(Current, 2).ToString() + " A";

    public override void Check()
    {
        // Equality passes: a 25 A load on a 25 A nominal rating is valid, unlike the strict
        // comparisons in the short-circuit checks.
        if (Current <= CurrentNominal)
        {
            IsValid = true;
            return;
        }

        IsValid = false;
    }
}
