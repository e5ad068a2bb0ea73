/*
 * Groups equipment checks under one parent check and uses a single localized title for both Text
 * and NameOfCheck. The constructor checks its arguments and then registers sixteen child checks
 * that all share the given net. They include the socket feeder, technical task binding,
 * single-plane and trace canal checks.
 */
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.ChecksLib;
using Prisarix.CAE.ChecksLib.Checks;
using Prisarix.Common.Guard;
using Prisarix.Electrica.Localization;
using Prisarix.ObjectLib.WireCommon.CheckService;
using Prisarix.ObjectLib.WireCommon.Module.Checks;
using Prisarix.ObjectLib.WireCommon.Traces.Trace;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;


namespace Prisarix.Electrica.CheckService;

/// <summary>
/// Готовые обобщенные сервисные проверки
/// </summary>
public sealed class ElEquipmentChecks : CaeBaseCheck
{
    public ElEquipmentChecks(IAcadNet net, IMessageBox messageBox,
        IEmptyTraceCanalCreatorService canalCreatorService) : base(net)
    {
        // Only net and messageBox are checked here, and the base constructor has already received
        // net by the time this guard runs.
        Guard.ThrowIf.Argument.IsNull(net, nameof(net));
        Guard.ThrowIf.Argument.IsNull(messageBox, nameof(messageBox));

        Text = LocalizationManagerExtension.GetLocalizedString(
            ElectricaCoreLocalizationDictionary.ПроверкиОборудования);
        NameOfCheck = LocalizationManagerExtension.GetLocalizedString(
            ElectricaCoreLocalizationDictionary.ПроверкиОборудования);

        AddChildCheck(new ScsDbRefCheck(net));
        AddChildCheck(new ElCheckConnectionToGroup(net));
        AddChildCheck(new ElTrainConnectionToGroup(net));
        AddChildCheck(new ElCheckConsumerAndGroupPhases(net));
        AddChildCheck(new ElCheckSocketAndTePhasesAreSame(net));
        AddChildCheck(new ElCheckBoxFiders(net));
        AddChildCheck(new ElCheckSocketConnectedEquip(net));
        AddChildCheck(new ElCheckCableOutEquip(net));
        AddChildCheck(new ElCheckTechnicalTask(net));
        AddChildCheck(new ElCheckGxlGroup(net));
        AddChildCheck(new ElCheckGxlGroupTable(net));
        AddChildCheck(new ElCheckConsumerPower(net));
        AddChildCheck(new ElCheckObjectMarking(net));
        AddChildCheck(new ElCheckFiderConsumerGx(net));
        AddChildCheck(new CaeOnePlaneCheck(net));
        // This is the only child that takes more than the net; it also receives the canal creator
        // service.
        AddChildCheck(new ScsTraceCanalCheck(net, canalCreatorService));
    }
}
