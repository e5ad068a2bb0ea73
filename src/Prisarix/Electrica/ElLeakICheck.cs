/*
 * Leakage-current check. DeltaI and LeakI are displayed rounded to two decimals, and Check passes
 * only when DeltaI is more than three times LeakI.
 */
using System;
using Prisarix.Electrica.Calc.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using PropertyAttribute = Prisarix.Reflection.PropertyAttribute;

namespace Prisarix.Electrica;

public class ElLeakICheck : ElCalcCheck
{
    public ElLeakICheck()
    {
        CheckName = ElectricaCalcLocalizationDictionary._I_3_Iутечки.GetLocalizedString();
        CheckDescription = ElectricaCalcLocalizationDictionary.ПроверкаТокаУтечки.GetLocalizedString();
    }

    /// <summary>
    /// Compared in Check against three times LeakI, using the unrounded value.
    /// </summary>
    public double DeltaI { get; set; }

    [PropertyAttribute(Text = ElectricaCalcLocalizationDictionary._I_МА,
        Category = PlatformLocalizationDictionary.ПараметрыПроверки,
        ReadOnly = true)]
    public string DeltaIPrp => Math.Round(DeltaI, 2).ToString() ?? "";


    public double LeakI { get; set; }

    [PropertyAttribute(Text = ElectricaCalcLocalizationDictionary.Iутечки_МА,
        Category = PlatformLocalizationDictionary.ПараметрыПроверки,
        ReadOnly = true)]
    public string LeakIPrp => Math.Round(LeakI, 2).ToString() ?? "";

    public override void Check()
    {
        // The comparison is strict: with LeakI at 10, a DeltaI of 30 fails and 30.1 passes.
        if (DeltaI > LeakI * 3)
        {
            IsValid = true;
            return;
        }

        IsValid = false;
    }
}
