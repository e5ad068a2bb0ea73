/*
 * Runs the OPS model refresh as one ordered pipeline over a single freshly loaded net. Update
 * removes old boxes, then loads the net with its notes. It then passes that same net in turn to
 * vertical trace placement, slot auto-tracing, device numbering, marking, cut updates, mount
 * adjustment, the 3D view and room resolution for openings. The empty vertical canal data setter
 * type used for trace placement is also handed out through ProvideEmptyTraceDataSetter.
 */
using Guard;
using Prisarix.Acad;
using Prisarix.Acad.Net;
using Prisarix.CAE;
using Prisarix.CAE.Module;
using Prisarix.CAE.Module.TraceRouter;
using Prisarix.CAE.Objects.Opening;
using Prisarix.ObjectLib.Core.Canals.CanalService;
using Prisarix.ObjectLib.WireCommon.ObjectMount;
using Prisarix.SCS;
using Prisarix.Studio.Utils;
using Prisarix.Utils;

namespace Prisarix.OPS.Module
{

    [Component]
    public sealed class OpsUpdateService : IOpsUpdateService, IEmptyTraceDataSetterProvider
    {

        private readonly IOpsOldBoxRemoverService _oldBoxRemover;

        private readonly IOpsNumberDeviceService _opsNumberDeviceService;

        private readonly IOpsMarkService _opsMarkService;

        private readonly IScsTraceCutService _scsTraceCutService;

        private readonly IAcadNetService _acadNetService;

        private readonly IView3DService _view3DService;

        private readonly IAutoTraceService _autoTraceService;

        private readonly ICursor _cursor;

        private readonly IAcadNetFactory _netFactory;

        private readonly ITraceRouterService _traceRouterService;

        private readonly IOpeningPositionResolverService _openingPositionResolverService;

        public OpsUpdateService(
            IOpsOldBoxRemoverService oldBoxRemover,
            IOpsNumberDeviceService opsNumberDeviceService,
            IOpsMarkService opsMarkService,
            IScsTraceCutService scsTraceCutService,
            IAcadNetService acadNetService,
            IView3DService view3DService,
            IAutoTraceService autoTraceService,
            ICursor cursor,
            IAcadNetFactory netFactory,
            ITraceRouterService traceRouterService,
            IOpeningPositionResolverService openingPositionResolverService)
        {
            Guard.ThrowIf.Argument.IsNull(openingPositionResolverService, nameof(openingPositionResolverService));
            Guard.ThrowIf.Argument.IsNull(cursor, nameof(cursor));
            Guard.ThrowIf.Argument.IsNull(netFactory, nameof(netFactory));
            Guard.ThrowIf.Argument.IsNull(oldBoxRemover, nameof(oldBoxRemover));
            Guard.ThrowIf.Argument.IsNull(opsNumberDeviceService, nameof(opsNumberDeviceService));
            Guard.ThrowIf.Argument.IsNull(opsMarkService, nameof(opsMarkService));
            Guard.ThrowIf.Argument.IsNull(scsTraceCutService, nameof(scsTraceCutService));
            Guard.ThrowIf.Argument.IsNull(acadNetService, nameof(acadNetService));
            Guard.ThrowIf.Argument.IsNull(view3DService, nameof(view3DService));
            Guard.ThrowIf.Argument.IsNull(autoTraceService, nameof(autoTraceService));
            Guard.ThrowIf.Argument.IsNull(traceRouterService, nameof(traceRouterService));

            _oldBoxRemover = oldBoxRemover;
            _opsNumberDeviceService = opsNumberDeviceService;
            _opsMarkService = opsMarkService;
            _scsTraceCutService = scsTraceCutService;
            _acadNetService = acadNetService;
            _view3DService = view3DService;
            _autoTraceService = autoTraceService;
            _cursor = cursor;
            _netFactory = netFactory;
            _traceRouterService = traceRouterService;
            _openingPositionResolverService = openingPositionResolverService;
        }

        public void Update()
        {
            // An exception from any step skips the remaining steps, is logged and is not rethrown,
            // so callers get no failure signal; the wait cursor scope is disposed before logging.
            try
            {
                using (_cursor.SetCursor(Prisarix.Utils.Cursors.Wait))
                {
                    // Runs before the net is created and loaded, so the load happens after the
                    // removal.
                    _oldBoxRemover.RemoveOldBoxes();

                    var net = _netFactory.NewNet();
                    // Both objects and notes are loaded before any step reads the net.
                    net.Load();
                    net.LoadNotes();

                    // Vertical traces are placed with an empty data setter before slot
                    // auto-tracing, numbering and marking run on the same net.
                    _traceRouterService.AutoInstallVerticalTraces<ScsVericalTrace>(net, new EmptyVerticalCanalDataSetter());

                    _autoTraceService.AutoTraceSlots(net);
                    _opsNumberDeviceService.NumberDevice(net);
                    _opsMarkService.ProcessNet(net);
                    _scsTraceCutService.UpdateCuts(net);

                    // The transform uses the shared horizontal trace resolver instance and the net
                    // service; it and the adjuster are built per run and not kept.
                    var mountTransformService = new MountTransformService(
                        Acad.NetBuilder.VerticalStructObject.VerticalStructHorizontalTraceResolver.Instance,
                        _acadNetService);

                    new AutoAdjustObjectMount(mountTransformService).AutoMountObjects(net);

                    _view3DService.UpdateView(net);

                    _openingPositionResolverService.UpdateRoomsForOpening(net);
                }
            }
            catch (System.Exception e)
            {
                ExceptionLogger.Log(e);
            }
        }

        /// <summary>
        /// Returns a new setter on each call, of the same type Update passes to vertical trace
        /// installation.
        /// </summary>
        public ITraceDataSetter ProvideEmptyTraceDataSetter()
        {
            return new EmptyVerticalCanalDataSetter();
        }

    }
}
