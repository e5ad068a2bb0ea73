/*
 * Checks that a protective device's setting current covers the load current after correction
 * factors. Kst always scales the load. When IsCompensator is set, a fixed safety margin of
 * KCompSafe percent is applied on top, and KSummary combines both. CurrentPrp spells out the same
 * product for display. Check passes when the scaled load does not exceed CurrentInst.
 */
using Prisarix.CAE.Localization;
using static Prisarix.Electrica.Calc.CalcChecks.Checks.PropertyVisible.PropertyVisible;
using Prisarix.Electrica.Calc.Localization;
using Prisarix.Extensions;
using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using System;
using Prisarix.Electrica.Calc.CalcChecks.Checks.PropertyVisible;

namespace Prisarix.Electrica;

public sealed class ElCurrentCheck : ElCalcCheck, IElCurrentCheck
{
    public ElCurrentCheck()
    {
        CheckName = ElectricaCalcLocalizationDictionary.Ir_Iр.GetLocalizedString();
        CheckDescription = ElectricaCalcLocalizationDictionary.ПроверкаСоответствияТокаУставкиРасчетномуТоку.GetLocalizedString();
    }

    [PropertyAttribute(Text = "Ir (A)",
        Category = PlatformLocalizationDictionary.ПараметрыПроверки,
        Description = ElectricaCalcLocalizationDictionary.ТокУставки, ReadOnly = true),
     PropertyOrder(100)]
    public string CurrentInstPrp => Math.Round(CurrentInst, 2).ToString() + " A";

    /// <summary>
    /// Setting current in amperes, compared against the scaled load in Check.
    /// </summary>
    public double CurrentInst { get; set; }

    /// <summary>
    /// The load current, A: scaled by <see cref="KSummary"/> it must not exceed the setting
    /// <see cref="CurrentInst"/>.
    /// </summary>
    public double Current { get; set; }


    [PropertyAttribute(Text = ElsLocalizationDictionary.ТокНагрузки_A,
        Category = PlatformLocalizationDictionary.ПараметрыПроверки,
        Description = ElsLocalizationDictionary.ТокНагрузки_ПотребляемыйЭЛУстановокТок, ReadOnly = true),
     PropertyOrder(101)]
    public string CurrentPrp
    {
        get
        {
            // The load value uses invariant formatting, while the factors and the total after it
            // use the current culture.
            var res = $"{Math.Round(Current, 2).ToInvariantString()}({LocalizationManager.Localize(ElsLocalizationDictionary.ТокНагрузки_A)})";
            res += string.Format(ElectricaCalcLocalizationDictionary.__0__Кст_.GetLocalizedString(), Kst.ToString());
            if (IsCompensator)
            {
                // The percentage margin becomes a multiplier: 30 % gives 1.3.
                var KComp = 1 + (KCompSafe / 100.0);
                res += string.Format(ElectricaCalcLocalizationDictionary.__0__Кзап_.GetLocalizedString(), KComp.ToString());
            }
            // Example: a 10 A load with Kst 1.0 on a compensator gives 10 × 1.3 = 13 A.
            res += " = " + Math.Round(Current * KSummary, 2).ToString() + " A";
            return res;
        }
    }

    [PropertyAttribute(Category = PlatformLocalizationDictionary.ПараметрыПроверки, Description = ElectricaCalcLocalizationDictionary.ПоправочныйКоэффициентУчитывающийСтепеньЗащиты, ReadOnly = true, Visible = false)]
    public bool IsCompensator { get; set; }

    /// <summary>
    /// Fixed margin in percent, used by both KSummary and CurrentPrp and displayed through
    /// KSafePrp.
    /// </summary>
    public double KCompSafe => 30;

    [PropertyAttribute(Text = ElectricaCalcLocalizationDictionary.Кзап___,
        Category = PlatformLocalizationDictionary.ПараметрыПроверки,
        Description = CaeProjectLocalizationDictionary.KSafetyForCompensatorsLoad, ReadOnly = true),
     DynamicPropertyFilter(typeof(ElCurrentCheckIsCompensator)),
     PropertyOrder(103)]
    public string KSafePrp => KCompSafe.ToString() + "%";

    [PropertyAttribute(Text = ElectricaCalcLocalizationDictionary.Кст,
        Category = PlatformLocalizationDictionary.ПараметрыПроверки,
        Description = ElectricaCalcLocalizationDictionary.ПоправочныйКоэффициентУчитывающийСтепеньЗащиты, ReadOnly = true),
     PropertyOrder(102)]
    public double Kst { get; set; } = 1.0;

    /// <summary>
    /// Combined multiplier applied to Current: Kst alone, or Kst × 1.3 for compensators. For
    /// example, Kst 0.9 on a compensator gives 1.17.
    /// </summary>
    public double KSummary
    {
        get
        {
            var kResult = Kst;
            if (IsCompensator)
            {
                var kComp = 1 + (KCompSafe / 100.0);
                kResult *= kComp;
            }
            return kResult;
        }
    }

    public override void Check()
    {
        // Equality passes: with CurrentInst at 16 A, a load scaled to exactly 16 A is valid and
        // 16.01 A is not.
        if (Current * KSummary <= CurrentInst)
        {
            IsValid = true;
            return;
        }

        IsValid = false;
    }
}
