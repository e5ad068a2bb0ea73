/*
 * Top-level ОПС check whose constructor registers a fixed list of child checks, all built over the
 * same net. The canal creator service is passed only to the trace-canal check. Both arguments are
 * null-checked in the body, after net has already gone to the base constructor.
 */
using Prisarix.ObjectLib.WireCommon.CheckService;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.ObjectLib.WireCommon.Module.Checks;
using Prisarix.ObjectLib.WireCommon.Traces.Trace;
using Prisarix.OPS.Interfaces.OpsSubjectArea;
using Prisarix.Acad;
using Prisarix.CAE.ChecksLib;
using Prisarix.CAE.ChecksLib.Checks;
using Prisarix.Platform.Localization;

namespace Prisarix.OPS.CheckModule;

/// <summary>
/// Корневая проверка набора ОПС
/// </summary>
public sealed class OpsRootCheck : CaeBaseCheck
{
    public OpsRootCheck(IAcadNet net, IEmptyTraceCanalCreatorService canalCreatorService) : base(net)
    {
        Guard.ThrowIf.Argument.IsNull(canalCreatorService);
        Guard.ThrowIf.Argument.IsNull(net);

        Text = WireCommonLocalizationDictionary.ОшибкиВПроекте.GetLocalizedString();
        NameOfCheck = WireCommonLocalizationDictionary.ОшибкиВПроекте.GetLocalizedString();

        // The children are added in this order, from the database reference check through to the
        // trace-canal check.
        AddChildCheck(new ScsDbRefCheck(net));
        AddChildCheck(new CaeTrace180TurnCheck(net));
        // This child does nothing unless dimensioner routing is selected.
        AddChildCheck(new OpsObjectConnectedWithTraceCheck(net));
        AddChildCheck(new Ops03Check(net));
        AddChildCheck(new Ops04Check(net));
        AddChildCheck(new Ops08Check(net));
        AddChildCheck(new Ops13Check(net));
        AddChildCheck(new OpsCordResistanceCheck(net));
        AddChildCheck(new WcCheckCanalFilling(net));
        AddChildCheck(new OpsFireCheck(net));
        AddChildCheck(new OpsFireProofChecks(net));
        AddChildCheck(new OpsElectricCheck(net));
        AddChildCheck(new CaeOnePlaneCheck(net));
        AddChildCheck(new OpsComplexSensorCheck(net));
        AddChildCheck(new OpsAddressCountCheck(net));
        AddChildCheck(new OpsDeviceBasementCheck(net));
        // This is the only child that uses canalCreatorService.
        AddChildCheck(new ScsTraceCanalCheck(net, canalCreatorService));
    }
}
