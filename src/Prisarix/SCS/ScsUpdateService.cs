/*
 * Runs the full SCS update over a freshly loaded net in a fixed order: install vertical traces,
 * mark building objects, number cables, route cables, mark SCS objects, fill shells, update trace
 * cuts, adjust object mounts, refresh the 3D view and update opening rooms. All eleven
 * collaborators come in through the constructor and are rejected when null. Each step receives the
 * same net instance, so whatever one step changes in it is what the next step sees. The class also
 * hands out an empty vertical trace data setter, the same type that Update passes to the vertical
 * trace installer.
 */
using Prisarix.Acad;
using Prisarix.Acad.Net;
using Prisarix.CAE.Module;
using Prisarix.CAE;
using Prisarix.CAE.Module.BuildingModel.RoomServices;
using Prisarix.CAE.Module.TraceRouter;
using Prisarix.CAE.Objects.Opening;
using Prisarix.ObjectLib.SCS.Ports;
using Prisarix.ObjectLib.WireCommon.ObjectMount;
using Prisarix.Utils;
using Prisarix.ObjectLib.Core.Canals.CanalService;
using Prisarix.SCS.TraceModule;

namespace Prisarix.SCS;

/// <summary>
/// Сервис назначения и размещения узлов, трассы, пр.
/// </summary>
[Component]
public sealed class ScsUpdateService : IScsUpdateService, IEmptyTraceDataSetterProvider
{
    /// <summary>
    /// These are the collaborators stored by the constructor. Each one is used only inside Update.
    /// </summary>
    private readonly IAcadNetService _acadNetService;

    private readonly IScsAutoTracer _scsAutoTracer;

    private readonly IScsMarkService _scsMarkService;

    private readonly IScsShellFillerService _scsShellFillerService;

    private readonly IScsTraceCutService _scsTraceCutService;

    private readonly IView3DService _view3DService;

    private readonly IBuildingMarkService _buildingMarkService;

    private readonly IAcadNetFactory _netFactory;

    private readonly IScsShellsCablesAutoNumberingService _cablesAutoNumberingService;

    private readonly ITraceRouterService _traceRouterService;

    private readonly IOpeningPositionResolverService _openingPositionResolverService;

    /// <summary>
    /// Сервис назначения и размещения узлов, трассы, пр.
    /// </summary>
    /// <param name="scsAutoTracer"></param>
    /// <param name="scsShellFillerService"></param>
    /// <param name="scsMarkService"></param>
    /// <param name="scsTraceCutService"></param>
    /// <param name="acadNetService"></param>
    /// <param name="view3DService"></param>
    /// <param name="buildingMarkService"></param>
    /// <param name="netFactory"></param>
    /// <param name="cablesAutoNumberingService"></param>
    /// <param name="traceRouterService">Сервис формирования стандартизированных трасс на основе входящих обобщенных маршрутов</param>
    /// <param name="openingPositionResolverService"></param>
    public ScsUpdateService(
        IScsAutoTracer scsAutoTracer,
        IScsShellFillerService scsShellFillerService,
        IScsMarkService scsMarkService,
        IScsTraceCutService scsTraceCutService,
        IAcadNetService acadNetService,
        IView3DService view3DService,
        IBuildingMarkService buildingMarkService,
        IAcadNetFactory netFactory,
        IScsShellsCablesAutoNumberingService cablesAutoNumberingService,
        ITraceRouterService traceRouterService,
        IOpeningPositionResolverService openingPositionResolverService)
    {
        // Every dependency is checked before any field is set, so a null argument fails
        // construction without leaving a partly built service.
        Guard.ThrowIf.Argument.IsNull(openingPositionResolverService, nameof(openingPositionResolverService));
        Guard.ThrowIf.Argument.IsNull(cablesAutoNumberingService, nameof(cablesAutoNumberingService));
        Guard.ThrowIf.Argument.IsNull(scsAutoTracer, nameof(scsAutoTracer));
        Guard.ThrowIf.Argument.IsNull(scsShellFillerService, nameof(scsShellFillerService));
        Guard.ThrowIf.Argument.IsNull(scsMarkService, nameof(scsMarkService));
        Guard.ThrowIf.Argument.IsNull(scsTraceCutService, nameof(scsTraceCutService));
        Guard.ThrowIf.Argument.IsNull(acadNetService, nameof(acadNetService));
        Guard.ThrowIf.Argument.IsNull(view3DService, nameof(view3DService));
        Guard.ThrowIf.Argument.IsNull(buildingMarkService, nameof(buildingMarkService));
        Guard.ThrowIf.Argument.IsNull(netFactory, nameof(netFactory));
        Guard.ThrowIf.Argument.IsNull(traceRouterService, nameof(traceRouterService));

        _scsAutoTracer = scsAutoTracer;
        _scsShellFillerService = scsShellFillerService;
        _scsMarkService = scsMarkService;
        _scsTraceCutService = scsTraceCutService;
        _acadNetService = acadNetService;
        _view3DService = view3DService;
        _buildingMarkService = buildingMarkService;
        _netFactory = netFactory;
        _cablesAutoNumberingService = cablesAutoNumberingService;
        _traceRouterService = traceRouterService;
        _openingPositionResolverService = openingPositionResolverService;
    }

    public void Update()
    {
        // A new net is created and loaded on each call, so no net state carries over between
        // Update calls. Load runs before any step reads the net.
        var net = _netFactory.NewNet();
        net.Load();
        // Vertical traces are placed before any marking or routing. The empty setter passed here
        // is the same type that ProvideEmptyTraceDataSetter returns.
        _traceRouterService.AutoInstallVerticalTraces<ScsVericalTrace>(net, new EmptyVerticalCanalDataSetter());
        _buildingMarkService.MarkObjects(net);
        _cablesAutoNumberingService.NumberCables(net);
        // Auto tracing resets port cable lengths and the SCS internal cable fill on trace segments
        // before rerouting, then fills canals and saves modified objects. The shell filling, cut
        // and mount steps after it therefore run on freshly routed data.
        _scsAutoTracer.AutoTrace(net);
        _scsMarkService.MarkObjects(net);
        _scsShellFillerService.FillNetShells(net);
        _scsTraceCutService.UpdateCuts(net);
        // The mount service is built on each call around the shared vertical-structure horizontal
        // trace resolver instance and the net service.
        var mountService = new AutoAdjustObjectMount(new MountTransformService(Acad.NetBuilder.VerticalStructObject.VerticalStructHorizontalTraceResolver.Instance, _acadNetService));
        mountService.AutoMountObjects(net);
        _view3DService.UpdateView(net);
        _openingPositionResolverService.UpdateRoomsForOpening(net);
    }

    /// <summary>
    /// Пустые данные для вертикальной трассы. Для Scs
    /// </summary>
    public ITraceDataSetter? ProvideEmptyTraceDataSetter() => new EmptyVerticalCanalDataSetter();
}
