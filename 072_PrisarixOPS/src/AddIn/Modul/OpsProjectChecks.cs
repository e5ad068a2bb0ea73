using System.Collections.Generic;
using System.Collections.Immutable;
using Prisarix.Acad;
using Prisarix.CAE.ChecksLib;
using Prisarix.CAE.ChecksLib.Checks;
using Prisarix.Common.Guard;
using Prisarix.ObjectLib.WireCommon.Module.Checks;
using Prisarix.ObjectLib.WireCommon.Traces.Trace;
using Prisarix.OPS.CheckModule;
using Prisarix.OPS.SoundService.Notification;
using Prisarix.Utils;

namespace Prisarix.OPS.AddIn.Modul;

/// <summary>
/// Supplies the alarm-specific checks run over a loaded net; a fresh set of check objects is built
/// for each call.
/// </summary>
[Component]
public sealed class OpsProjectChecks : IProjectCheckGroup
{
    private readonly IEmptyTraceCanalCreatorService _canalCreatorService;
    private readonly ImmutableArray<IOpsNotificationTargetBuilder> _notificationTargetBuilders;

    /// <summary>
    /// .Net
    /// </summary>
    public OpsProjectChecks(IEmptyTraceCanalCreatorService canalCreatorService, IEnumerable<IOpsNotificationTargetBuilder> notificationTargetBuilders)
    {
        Guard.ThrowIf.Argument.IsNull(canalCreatorService, nameof(canalCreatorService));
        Guard.ThrowIf.Argument.IsNull(notificationTargetBuilders, nameof(notificationTargetBuilders));
        _canalCreatorService = canalCreatorService;
        _notificationTargetBuilders = notificationTargetBuilders.ToImmutableArray();
    }

    /// <summary>
    /// .Net
    /// </summary>
    public IEnumerable<CaeBaseCheck> GetChecks(IAcadNet net)
    {
        // Each check gets the net it is to inspect; only the root check also needs the canal
        // creator service injected here.
        return new List<CaeBaseCheck>
        {
            new DesignElementChecks(net),
            new OpsRootCheck(net, _canalCreatorService),
            new WcRoomCheck(net),
            new OpsNotifierChecks(net, _notificationTargetBuilders),
            new OpsShellChecks(net)
        };
    }
}
