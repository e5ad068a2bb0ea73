/*
 * Short-circuit check that compares the maximum short-circuit current with the device's breaking
 * capacity. Both values are in kA and are formatted through a localized template. Check passes
 * only when CurrentKzMax is strictly below СurrentMaxLong.
 */
using System;
using Prisarix.Electrica.Calc.Localization;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using PropertyAttribute = Prisarix.Reflection.PropertyAttribute;

namespace Prisarix.Electrica;

public class ElMaxKzCheck : ElCalcCheck
{
    public ElMaxKzCheck()
    {
        CheckName = ElectricaCalcLocalizationDictionary.Ics_IкзMax.GetLocalizedString();
        CheckDescription = ElectricaCalcLocalizationDictionary.ПроверкаСоответствияМаксимальногоТокаКЗПредельнойКоммутационнойСпособности.GetLocalizedString();
    }

    public double CurrentKzMax { get; set; }

    [PropertyAttribute(Text = ElectricaCalcLocalizationDictionary.IкзMax_КА,
        Category = PlatformLocalizationDictionary.ПараметрыПроверки,
        Description = ElectricaCalcLocalizationDictionary.МаксимальныйТокКороткогоЗамыкания, ReadOnly = true)]
    public string CurrentKzMaxPrp => string.Format(ElectricaCalcLocalizationDictionary._0_КA.GetLocalizedString(), Math.Round(CurrentKzMax, 2).ToString());


    public double СurrentMaxLong { get; set; }

    [PropertyAttribute(Text = ElectricaCalcLocalizationDictionary.Ics_КА,
        Category = PlatformLocalizationDictionary.ПараметрыПроверки,
        Description = ElsLocalizationDictionary.Ics___Kz_, ReadOnly = true)]
    public string СurrentMaxLongPrp => string.Format(ElectricaCalcLocalizationDictionary._0_КA.GetLocalizedString(), Math.Round(СurrentMaxLong, 2).ToString());


    public override void Check()
    {
        // An exact tie fails: with both at 10 kA the check is invalid, while 9.99 against 10
        // passes.
        if (CurrentKzMax < СurrentMaxLong)
        {
            IsValid = true;
            return;
        }

        IsValid = false;
    }
}
