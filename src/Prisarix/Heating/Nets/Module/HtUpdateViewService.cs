/*
 * Refreshes the heating project. UpdateView first loads a net for the current paper only, to
 * update the 3D view. It then loads a second net, passing null instead of a paper id, together
 * with its notes, under a wait cursor. Over that second net it runs a fixed sequence: thread ids
 * on traces, building marks and label marks, saving modified objects, notes, device node
 * collection, automatic vertical traces, joint model processing, layer colours, and rooms for
 * openings. The pipe setting picker also serves as the empty trace data setter.
 */
using Prisarix.Acad;
using Prisarix.Acad.Ifaces;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.Net;
using Prisarix.CAE;
using Prisarix.CAE.MarkService;
using Prisarix.CAE.Module;
using Prisarix.CAE.Module.BuildingModel.RoomServices;
using Prisarix.CAE.Module.TraceRouter;
using Prisarix.CAE.Objects.Opening;
using Prisarix.Heating.Nets.Module.Ifaces;
using Prisarix.Heating.Nets.PipeSettings;
using Prisarix.Piping.Common.Base;
using Prisarix.Piping.Common.Ifaces;
using Prisarix.Piping.Common.JointTools;
using Prisarix.Piping.Common.PipeSettings;
using Prisarix.Piping.Common.Pipes;
using Prisarix.Piping.Common.WaterSystems;
using Prisarix.Studio.NoteCore;
using Prisarix.Utils;
using System.Linq;
using ICursor = Prisarix.Utils.ICursor;

namespace Prisarix.Heating.Nets.Module
{
    [Component]
    public sealed class HtUpdateViewService : ITbUpdateViewService, IEmptyTraceDataSetterProvider
    {
        private readonly IPipeRouterService _pipeRouterService;
        private readonly IView3DService _view3DService;
        private readonly IHtDeviceNodeService _htDeviceNodeService;
        private readonly INoteService _noteService;
        private readonly IPipeSettingPickerHt _pipeSettingPickerHt;
        private readonly IAcadDBSetter _acadDBSetter;
        private readonly IAcadNetFactory _netFactory;
        private readonly IBuildingMarkService _buildingMarkService;
        private readonly ICaeMarkableService _caeMarkableService;
        private readonly IJointModelBuilder _jointModelBuilder;
        private readonly IJointToolService _jointToolService;
        private readonly IWaterTubeConfigurationLayerService _configurationLayerService;
        private readonly IOpeningPositionResolverService _openingPositionResolverService;
        private readonly ICursor _resolve;

        public HtUpdateViewService(IPipeRouterService pipeRouterService, IView3DService view3DService,
            IHtDeviceNodeService htDeviceNodeService, Prisarix.Acad.Ifaces.INoteService noteService, IPipeSettingPickerHt pipeSettingPickerHt,
            ICursor resolve, IAcadDBSetter acadDBSetter, IAcadNetFactory netFactory, IBuildingMarkService buildingMarkService
            , ICaeMarkableService caeMarkableService, IJointModelBuilder jointModelBuilder, IJointToolService jointToolService,
            IWaterTubeConfigurationLayerService configurationLayerService, IOpeningPositionResolverService openingPositionResolverService)
        {
            Guard.ThrowIf.Argument.IsNull(openingPositionResolverService, nameof(openingPositionResolverService));
            Guard.ThrowIf.Argument.IsNull(configurationLayerService, nameof(configurationLayerService));
            Guard.ThrowIf.Argument.IsNull(jointToolService, nameof(jointToolService));
            Guard.ThrowIf.Argument.IsNull(jointModelBuilder, nameof(jointModelBuilder));
            Guard.ThrowIf.Argument.IsNull(caeMarkableService, nameof(caeMarkableService));
            Guard.ThrowIf.Argument.IsNull(buildingMarkService, nameof(buildingMarkService));
            Guard.ThrowIf.Argument.IsNull(netFactory, nameof(netFactory));
            Guard.ThrowIf.Argument.IsNull(acadDBSetter, nameof(acadDBSetter));
            Guard.ThrowIf.Argument.IsNull(pipeRouterService, nameof(pipeRouterService));
            Guard.ThrowIf.Argument.IsNull(view3DService, nameof(view3DService));
            Guard.ThrowIf.Argument.IsNull(htDeviceNodeService, nameof(htDeviceNodeService));
            Guard.ThrowIf.Argument.IsNull(noteService, nameof(noteService));
            Guard.ThrowIf.Argument.IsNull(pipeSettingPickerHt, nameof(pipeSettingPickerHt));
            _pipeRouterService = pipeRouterService;
            _view3DService = view3DService;
            _htDeviceNodeService = htDeviceNodeService;
            _noteService = noteService;
            _pipeSettingPickerHt = pipeSettingPickerHt;
            _resolve = resolve;
            _acadDBSetter = acadDBSetter;
            _netFactory = netFactory;
            _buildingMarkService = buildingMarkService;
            _caeMarkableService = caeMarkableService;
            _jointModelBuilder = jointModelBuilder;
            _jointToolService = jointToolService;
            _configurationLayerService = configurationLayerService;
            _openingPositionResolverService = openingPositionResolverService;
        }

        /// <summary>
        /// The note pattern is fetched once and used for every node. Nodes that are not AcadNode
        /// are passed as null. Iterating over a ToList copy keeps the loop working even if
        /// UpdateNotes changes net.Nodes.
        /// </summary>
        private void UpdateNotes(IAcadNet net)
        {
            var pat = _noteService.GetPattern();
            foreach (var node in net.Nodes.ToList())
            {
                _noteService.UpdateNotes(node as AcadNode, pat);
            }
        }

        /// <summary>
        /// Updates thread ids on every node of the net that implements ITbTrace.
        /// </summary>
        private void UpdateThreadIds(IAcadNet net)
        {
            foreach (var trace in net.GetNodes<ITbTrace>())
            {
                trace.UpdateThreadIds();
            }
        }

        public void UpdateView()
        {
            // The paper-limited net serves only the 3D view and is replaced right after.
            var paperId = _acadDBSetter.GetCurrentPaperId();
            var net = _netFactory.NewNet();
            net.Load(paperId);
            _view3DService.UpdateView(net);
            // A fresh net is created so the second load does not build on the paper-limited one.
            net = _netFactory.NewNet();
            // The wait cursor covers only the two loads and is released when the using block ends,
            // even if a load throws.
            using (_resolve.SetCursor(Cursors.Wait))
            {
                net.Load(null);
                net.LoadNotes();
            }

            // Thread ids and both marking passes run before SaveMeModifiedObjects so that the
            // changes they make are written by that call. Steps after it are not covered by that
            // save.
            UpdateThreadIds(net);
            _buildingMarkService.MarkObjects(net);
            MarkObjects(net);
            net.ModelObjects.SaveMeModifiedObjects();
            UpdateNotes(net);
            // Device nodes, the joint model and the rooms for openings come after marks and notes
            // are in place; CollectHtDeviceNodes and BuildModel take no net argument.
            _htDeviceNodeService.CollectHtDeviceNodes();
            // Uses the same picker instance that ProvideEmptyTraceDataSetter returns.
            _pipeRouterService.AutoInstallVerticalTraces<TbVerticalPipe>(net, _pipeSettingPickerHt);
            var jointModel = _jointModelBuilder.BuildModel();
            _jointToolService.ProcessModel(jointModel, true);
            _configurationLayerService.UpdateColorForLayer(net);
            _openingPositionResolverService.UpdateRoomsForOpening(net);
        }

        /// <summary>
        /// Проставить метки на объекты проекта
        /// </summary>
        /// <param name="net">Сеть объектов проекта</param>
        private void MarkObjects(IAcadNet net)
        {
            // Объект, отвечающий за простановку меток на объекты проекта
            var markable = new CaeMarkable(_caeMarkableService);
            // The counters are reset on every call, before any object is added, so marking does
            // not continue from the numbers of an earlier UpdateView.
            _caeMarkableService.ResetCounters();
            foreach (var labeledObject in net.GetNodes<ILabeledObject>())
            {
                markable.AddMarkableObject(labeledObject);
            }
            // DoMark runs only after every ILabeledObject in the net has been added, so marking
            // works on the full set at once.
            markable.DoMark();
        }

        /// <summary>
        /// Returns the shared picker instance rather than a new, empty setter.
        /// </summary>
        public ITraceDataSetter ProvideEmptyTraceDataSetter()
        {
            return _pipeSettingPickerHt;
        }
    }
}
