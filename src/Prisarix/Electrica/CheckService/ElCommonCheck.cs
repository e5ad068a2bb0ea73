/*
 * Groups distribution board checks under one parent check and uses the same localized title for
 * both Text and NameOfCheck. The constructor registers six child checks, all built over the same
 * net.
 */
using Prisarix.Acad;
using Prisarix.CAE.ChecksLib;
using Prisarix.Electrica.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.Electrica.CheckService;

/// <summary>
/// Готовые обобщенные сервисные проверки
/// </summary>
public sealed class ElCommonCheck : CaeBaseCheck
{
    public ElCommonCheck(IAcadNet net) : base(net)
    {
        Text = LocalizationManagerExtension.GetLocalizedString(
            ElectricaCoreLocalizationDictionary.ПроверкиРУ);
        NameOfCheck = LocalizationManagerExtension.GetLocalizedString(
            ElectricaCoreLocalizationDictionary.ПроверкиРУ);

        // Children are added in this order, and each receives the net passed to this constructor.
        AddChildCheck(new ElCheckConnectionInputGroupOfShell(net));
        AddChildCheck(new ElCheckPhaseConformity(net));
        AddChildCheck(new ElCheckPhaseDisbalance(net));
        AddChildCheck(new ElCheckShellInGroup(net));
        AddChildCheck(new ElCheckPhasesOfFiderAndAutomat(net));
        AddChildCheck(new ElCheckTypeOfBuilding(net));
    }
}
