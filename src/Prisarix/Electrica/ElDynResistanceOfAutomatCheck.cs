/*
 * Holds a device's dynamic withstand current and the peak short-circuit current, shows both
 * rounded in the read-only property grid, and in Check sets the inherited IsValid from their
 * comparison, which also recolours the tree node.
 */
using System;
using Prisarix.CAE.Localization;
using Prisarix.Electrica.Calc.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using PropertyAttribute = Prisarix.Reflection.PropertyAttribute;

namespace Prisarix.Electrica;

/// <summary>
/// Checks that the device's dynamic withstand current Icm exceeds the peak short-circuit current;
/// both are in kA.
/// </summary>
public class ElDynResistanceOfAutomatCheck : ElCalcCheck
{
    public ElDynResistanceOfAutomatCheck()
    {
        CheckName = ElectricaCalcLocalizationDictionary.Icm_IкзУд.GetLocalizedString();
        CheckDescription = ElectricaCalcLocalizationDictionary.ПроверкаСоответствияУдарногоТокаКЗЭлектродинамическойСтойкости.GetLocalizedString();
    }

    /// <summary>
    /// Icm and IShock both start at 0, so running Check before either is set compares 0 &gt; 0 and
    /// marks the check invalid.
    /// </summary>
    public double Icm { get; set; }

    [PropertyAttribute(Text = ElectricaCalcLocalizationDictionary.Icm_КA,
        Category = PlatformLocalizationDictionary.ПараметрыПроверки,
        Description = ElectricaCalcLocalizationDictionary.Icm_ЭлектродинамическаяСтойкость, ReadOnly = true)]
    public string IcmPrp => Math.Round(Icm, 2).ToString() + " kA";


    public double IShock { get; set; }

    /// <summary>
    /// Rounding is for display only, because Check compares unrounded values: Icm 10.004 and IShock
    /// 10.001 both show as 10 kA, yet the check passes.
    /// </summary>
    [PropertyAttribute(Text = ElectricaCalcLocalizationDictionary.Iкз_уд_КA,
        Category = PlatformLocalizationDictionary.ПараметрыПроверки,
        Description = ElectricaCalcLocalizationDictionary.УдарныйТокКЗ, ReadOnly = true)]
    public string IShockPrp => Math.Round(IShock, 2).ToString() + " kA";

    public override void Check()
    {
        // Strict: Icm equal to the peak current fails.
        if (Icm > IShock)
        {
            IsValid = true;
            return;
        }

        IsValid = false;
    }
}
