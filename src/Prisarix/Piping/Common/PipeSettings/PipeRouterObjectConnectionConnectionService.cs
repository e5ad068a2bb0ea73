/*
 * Applies pipe settings from the shared picker to each trace that the trace manager reports as
 * created, then refreshes that trace's view. It also passes two-object routing requests to the
 * router service with the same picker. Traces created before Initialize subscribes to the event
 * are not handled.
 */
using System;
using Prisarix.Kit;
using Prisarix.ModuleBase;
using Prisarix.Piping.Common.Pipes;
using Prisarix.Utils;
using Prisarix.Acad;

namespace Prisarix.Piping.Common.PipeSettings;

[Component]
public sealed class PipeRouterObjectConnectionConnectionService : CwComponent, IPipeRouterObjectConnectionService
{
    private readonly IPipeRouterService _routerService;
    private readonly IPipeSettingsPickerCommon _pipeSettingsPickerCommon;
    private readonly IAcadTraceManager _acadTraceManager;

    public PipeRouterObjectConnectionConnectionService(
        IPipeRouterService routerService, 
        IPipeSettingsPickerCommon pipeSettingsPickerCommon,
        IAcadTraceManager acadTraceManager)
    {
            Guard.ThrowIf.Argument.IsNull(acadTraceManager, nameof(acadTraceManager));
            Guard.ThrowIf.Argument.IsNull(pipeSettingsPickerCommon, nameof(pipeSettingsPickerCommon));
            Guard.ThrowIf.Argument.IsNull(routerService, nameof(routerService));
            _routerService = routerService;
            _pipeSettingsPickerCommon = pipeSettingsPickerCommon;
        _acadTraceManager = acadTraceManager;
    }

    public override void Initialize()
    {
        _acadTraceManager.TraceCreated += TraceCreated;
    }

    private void TraceCreated(object sender, EventArgs e)
    {
        // Arguments that are not an ObjectArg, or that carry an object other than a TbTrace, give
        // null and are ignored.
        var obj = ((e as ObjectArg)?.ArgObject as TbTrace);
        if (obj == null)
            return;

        // Settings are written before UpdateView so that the refreshed view shows them.
        _pipeSettingsPickerCommon.SetDataToTrace(obj);
        obj.UpdateView(false);
    }
        
    public void TraceRouteTwoObjects()
    {
        _routerService.TraceRouteTwoObjects(_pipeSettingsPickerCommon);
    }
}
