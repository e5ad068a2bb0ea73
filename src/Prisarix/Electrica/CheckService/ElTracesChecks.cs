/*
 * Builds a parent check for cable traces that holds three child checks on the same net, added in
 * this order: CaeTrace180TurnCheck, CaeObjectConnectedWithTraceCheck and ElCheckCableNotInVolume;
 * the parent's display text and name share one localized entry.
 */
using Prisarix.Acad;
using Prisarix.CAE.ChecksLib;
using Prisarix.CAE.ChecksLib.Checks;
using Prisarix.Electrica.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.Electrica.CheckService;

/// <summary>
/// Проверка кабельных трасс
/// </summary>
public sealed class ElTracesChecks: CaeBaseCheck
{
    /// <summary>
    /// Конструктор
    /// </summary>
    public ElTracesChecks(IAcadNet net)
        : base(net)
    {
        Text = ElectricaCoreLocalizationDictionary.ПроверкиКабельныхТрасс.GetLocalizedString();
        NameOfCheck = ElectricaCoreLocalizationDictionary.ПроверкиКабельныхТрасс.GetLocalizedString();
        AddChildCheck(new CaeTrace180TurnCheck(net));
        AddChildCheck(new CaeObjectConnectedWithTraceCheck(net));
        AddChildCheck(new ElCheckCableNotInVolume(net));
    }
}
