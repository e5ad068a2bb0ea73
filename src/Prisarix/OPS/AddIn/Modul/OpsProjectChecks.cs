using System.Collections.Generic;
using System.Collections.Immutable;
using Prisarix.Acad;
using Prisarix.CAE.ChecksLib;
using Prisarix.CAE.ChecksLib.Checks;
using Prisarix.Common.Guard;
using Prisarix.ObjectLib.WireCommon.Module.Checks;
using Prisarix.ObjectLib.WireCommon.Traces.Trace;
using Prisarix.OPS.CheckModule;
using Prisarix.OPS.Module.FireProtectionZone;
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
    private readonly IOpsZoneAreaModelBuilder _areaModelBuilder;

    /// <summary>
    /// .Net
    /// </summary>
    public OpsProjectChecks(IEmptyTraceCanalCreatorService canalCreatorService, IEnumerable<IOpsNotificationTargetBuilder> notificationTargetBuilders,
        IOpsZoneAreaModelBuilder areaModelBuilder)
    {
        Guard.ThrowIf.Argument.IsNull(canalCreatorService, nameof(canalCreatorService));
        Guard.ThrowIf.Argument.IsNull(notificationTargetBuilders, nameof(notificationTargetBuilders));
        Guard.ThrowIf.Argument.IsNull(areaModelBuilder, nameof(areaModelBuilder));
        _canalCreatorService = canalCreatorService;
        _notificationTargetBuilders = notificationTargetBuilders.ToImmutableArray();
        _areaModelBuilder = areaModelBuilder;
    }

    /// <summary>
    /// .Net
    /// </summary>
    public IEnumerable<CaeBaseCheck> GetChecks(IAcadNet net)
    {
        // Each check gets the net it is to inspect; the root check also gets the canal creator
        // service, the notifier checks the target builders and the fire protection zone checks
        // the zone area model builder injected here.
        return new List<CaeBaseCheck>
        {
            new DesignElementChecks(net),
            new OpsRootCheck(net, _canalCreatorService),
            new WcRoomCheck(net),
            new OpsNotifierChecks(net, _notificationTargetBuilders),
            new OpsShellChecks(net),
            new OpsFireProtectionZoneChecks(net, _areaModelBuilder)
        };
    }
}
