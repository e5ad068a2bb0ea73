/*
 * Groups the switching-device checks under one parent check. The constructor registers nine
 * generic child checks, each typed by a concrete check class and given two localized strings.
 * Check first runs the calculation checker over every supply object of the net and only then
 * passes control to the base implementation. The parent's display text and check name come from
 * the same localized entry.
 */
using Prisarix.Acad;
using Prisarix.CAE.ChecksLib;
using Prisarix.Electrica.Calc.CalcChecks;
using Prisarix.Electrica.Calc.CalcChecks.Checks;
using Prisarix.Electrica.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Electrica.Calc.Localization;

namespace Prisarix.Electrica.CheckService;

/// <summary>
/// Общие проверки для Аппарата связи
/// </summary>
public sealed class ElFiderAprGroupChecks : CaeBaseCheck
{
    /// <summary>
    /// Takes the net that both the child checks and the supply-object pass read from.
    /// </summary>
    public ElFiderAprGroupChecks(IAcadNet net)
        : base(net)
    {
        Text = ElectricaCoreLocalizationDictionary.ПроверкаКоммутационныхАппаратов.GetLocalizedString();
        NameOfCheck = ElectricaCoreLocalizationDictionary.ПроверкаКоммутационныхАппаратов.GetLocalizedString();

        // Each child is an ElCheckGeneric that wraps one check type with the same net and two
        // localized strings; the children are added in this order, one per check type.
        AddChildCheck(new ElCheckGeneric<ElNominalCurrentCheck>(net, ElectricaCalcLocalizationDictionary.ProvodnogRasch.GetLocalizedString(), ElectricaCalcLocalizationDictionary.NaProsrochenPasp.GetLocalizedString()));
        AddChildCheck(new ElCheckGeneric<ElCurrentCheck>(net, ElectricaCalcLocalizationDictionary.OtklSoZazType.GetLocalizedString(), ElectricaCalcLocalizationDictionary._In_RaschIOtkl_In_RaschI07l_In_RaschI.GetLocalizedString()));
        AddChildCheck(new ElCheckGeneric<ElStartCurrentCheck>(net, ElectricaCalcLocalizationDictionary.OtklSoZazFib.GetLocalizedString(), ElectricaCalcLocalizationDictionary.Iotkl_Iproptnom_Otkl.GetLocalizedString()));
        AddChildCheck(new ElCheckGeneric<ElMinKzCheck>(net, ElectricaCoreLocalizationDictionary.Im_IкзMin.GetLocalizedString(), ElectricaCalcLocalizationDictionary._I07lMax_IminRasch_DostChuvstv.GetLocalizedString()));
        AddChildCheck(new ElCheckGeneric<ElMaxKzCheck>(net, ElectricaCalcLocalizationDictionary.OtklSoZazFibr.GetLocalizedString(), ElectricaCalcLocalizationDictionary.Iotkl_Im_SelektPo_ImEqImInst.GetLocalizedString()));
        AddChildCheck(new ElCheckGeneric<ElDynResistanceOfAutomatCheck>(net, ElectricaCalcLocalizationDictionary.DinUst.GetLocalizedString(), ElectricaCalcLocalizationDictionary.NaprisheDinamSoprot.GetLocalizedString()));
        AddChildCheck(new ElCheckGeneric<ElStarterCheck>(net, ElectricaCoreLocalizationDictionary.Imin_Iр_Imax.GetLocalizedString(), ElectricaCalcLocalizationDictionary.Rth_Rthm_Rthm.GetLocalizedString()));
        AddChildCheck(new ElCheckGeneric<ElFreqTransPowerCheck>(net, ElectricaCalcLocalizationDictionary.ElObGar.GetLocalizedString(), ElectricaCalcLocalizationDictionary.ReactivMoch.GetLocalizedString()));
        AddChildCheck(new ElCheckGeneric<ElLeakICheck>(net, ElectricaCalcLocalizationDictionary.OtklSoZazTipZaz.GetLocalizedString(), ElectricaCoreLocalizationDictionary.ПроверкаСоотвествияУставкиДиф_ТокаТокуУтечки.GetLocalizedString()));
    }

    protected override void Check()
    {
        // Runs the calculation checker over all IElSupplyObject nodes of the net before the base
        // step, so that step starts only after this pass has finished.
        ElCalcChecker.DoCheck(AcadNet, AcadNet.GetNodes<IElSupplyObject>());

        base.Check();
    }
}
