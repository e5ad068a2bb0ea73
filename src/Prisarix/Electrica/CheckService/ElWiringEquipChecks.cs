/*
 * Builds a parent check for wiring equipment that holds three child checks on the same net, added
 * in this order: ElCheckWiringEquipCurrent, ElCheckConnectingOfSwitchSections and
 * ElCheckSocketAndThreadInfo; the parent's display text and check name come from one localized
 * entry.
 */
using Prisarix.Acad;
using Prisarix.CAE.ChecksLib;
using Prisarix.Electrica.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.Electrica.CheckService;

/// <summary>
/// Группа проверок для розеток
/// </summary>
public sealed class ElWiringEquipChecks : CaeBaseCheck
{
    /// <summary>
    /// Конструктор - создает указанный перечень проверок
    /// </summary>
    public ElWiringEquipChecks(IAcadNet net)
        : base(net)
    {
        Text = ElectricaCoreLocalizationDictionary.ПроверкиЭлектроустановочныхИзделий.GetLocalizedString();
        NameOfCheck = ElectricaCoreLocalizationDictionary.ПроверкиЭлектроустановочныхИзделий.GetLocalizedString();
        AddChildCheck(new ElCheckWiringEquipCurrent(net));
        AddChildCheck(new ElCheckConnectingOfSwitchSections(net));
        AddChildCheck(new ElCheckSocketAndThreadInfo(net));
    }
}
