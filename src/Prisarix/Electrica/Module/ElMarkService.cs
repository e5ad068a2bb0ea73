/*
 * Runs the electrical marking pass over an acad net. The parameterless ProcessNet loads a fresh
 * net with its notes. The private ProcessNet then optionally builds groups, resets counters,
 * installs and fills vertical traces, calls MarkNet and refreshes notes. It then remounts objects,
 * updates cuts, saves modified objects and finishes with cases, the 3D view, install power and
 * opening rooms. MarkNet chains trace marking (delegated to a lazily created
 * ElTraceMarkerService), building marks, control-port segment numbering, equipment numbering,
 * labeled-object marking and cable marking. Initialize must run before UpdateNotes, because it
 * fills the type list that notes are matched against.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.Ifaces;
using Prisarix.Acad.NetBuilder.VerticalStructObject;
using Prisarix.Acad.Net;
using Prisarix.CAE;
using Prisarix.CAE.Module;
using Prisarix.CAE.Module.BuildingModel.RoomServices;
using Prisarix.CAE.MarkService;
using Prisarix.CAE.Module.TraceRouter;
using Prisarix.CAE.Objects.Opening;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.SCS;
using Prisarix.Studio;
using Prisarix.Utils;
using Prisarix.Common.Nets;
using Prisarix.ModuleBase;
using Prisarix.ObjectLib.Core.Canals.CanalService;
using Prisarix.Platform;
using Prisarix.ObjectLib.WireCommon;
using Prisarix.ObjectLib.WireCommon.ObjectMount;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Traces.Trace;
using DbWireCanals = Prisarix.ObjectLib.WireCommon.Db.DbWireCanals;

namespace Prisarix.Electrica.Module
{
	[Component]
	public sealed class ElMarkService : CwComponent, IElMarkService, IEmptyTraceDataSetterProvider
	{
		/// <summary>
		/// Exact runtime types whose nodes get their notes refreshed. UpdateNotes checks
		/// node.GetType() with Contains, so subclasses of these types do not match. The list stays
		/// empty until Initialize runs.
		/// </summary>
		private readonly List<Type> _noteObjects = new List<Type>();
		private readonly ICaeMarkableService _caeMarkableService;
		private readonly INoteService _noteService;
		private readonly IView3DService _view3DService;
		private readonly IElDbCaseInstallerService _elDbCaseInstallerService;
		private readonly IScsTraceCutService _scsTraceCutService;
		private readonly IAcadNetService _acadNetService;
		private readonly IElGroupBuilder _groupNetBuilderService;
		private readonly IElCableMarkerService _elCableMarkerService;
		private readonly IElTeEquipmentNumeratorService _elTeEquipmentNumeratorService;
		private readonly IBuildingMarkService _buildingMarkService;
		private readonly IAcadNetFactory _netFactory;
		private readonly ICursor _cursor;
		private readonly ITraceRouterService _traceRouterService;
		private readonly IOpeningPositionResolverService _openingPositionResolverService;
		private readonly IScsCanalFillerService _canalFillerService;
		private ElTraceMarkerService _traceMarkerService;

		/// <summary>
		/// Created on first access from the group builder and markable service, then reused by
		/// every later MarkNet call.
		/// </summary>
		private ElTraceMarkerService TraceMarkerService =>
			_traceMarkerService ?? (_traceMarkerService = new ElTraceMarkerService(_groupNetBuilderService, _caeMarkableService));

		public ElMarkService(ICaeMarkableService caeMarkableService, INoteService noteService, IView3DService view3DService, IElDbCaseInstallerService elDbCaseInstallerService, IScsTraceCutService scsTraceCutService, IAcadNetService acadNetService, IElGroupBuilder groupNetBuilderService, IElCableMarkerService elCableMarkerService, IElTeEquipmentNumeratorService elTeEquipmentNumeratorService, IBuildingMarkService buildingMarkService, IAcadNetFactory netFactory, ICursor cursor, ITraceRouterService traceRouterService, IOpeningPositionResolverService openingPositionResolverService, IScsCanalFillerService canalFillerService)
		{
			Guard.ThrowIf.Argument.IsNull(openingPositionResolverService, nameof(openingPositionResolverService));
			Guard.ThrowIf.Argument.IsNull(cursor, nameof(cursor));
			Guard.ThrowIf.Argument.IsNull(caeMarkableService, nameof(caeMarkableService));
			Guard.ThrowIf.Argument.IsNull(noteService, nameof(noteService));
			Guard.ThrowIf.Argument.IsNull(elDbCaseInstallerService, nameof(elDbCaseInstallerService));
			Guard.ThrowIf.Argument.IsNull(scsTraceCutService, nameof(scsTraceCutService));
			Guard.ThrowIf.Argument.IsNull(acadNetService, nameof(acadNetService));
			Guard.ThrowIf.Argument.IsNull(groupNetBuilderService, nameof(groupNetBuilderService));
			Guard.ThrowIf.Argument.IsNull(elCableMarkerService, nameof(elCableMarkerService));
			Guard.ThrowIf.Argument.IsNull(elTeEquipmentNumeratorService, nameof(elTeEquipmentNumeratorService));
			Guard.ThrowIf.Argument.IsNull(buildingMarkService, nameof(buildingMarkService));
			Guard.ThrowIf.Argument.IsNull(netFactory, nameof(netFactory));
			Guard.ThrowIf.Argument.IsNull(traceRouterService, nameof(traceRouterService));
			Guard.ThrowIf.Argument.IsNull(canalFillerService, nameof(canalFillerService));
			_caeMarkableService = caeMarkableService;
			_noteService = noteService;
			_view3DService = view3DService;
			_elDbCaseInstallerService = elDbCaseInstallerService;
			_scsTraceCutService = scsTraceCutService;
			_acadNetService = acadNetService;
			_groupNetBuilderService = groupNetBuilderService;
			_elCableMarkerService = elCableMarkerService;
			_elTeEquipmentNumeratorService = elTeEquipmentNumeratorService;
			_buildingMarkService = buildingMarkService;
			_netFactory = netFactory;
			_cursor = cursor;
			_traceRouterService = traceRouterService;
			_openingPositionResolverService = openingPositionResolverService;
			_canalFillerService = canalFillerService;
		}

		/// <summary>
		/// Fills _noteObjects; each call appends the whole list again.
		/// </summary>
		override public void Initialize()
		{
			// Не используется в числе прочих: ElPowerCable,ScsRoomProcPane,ScsRoomPassage
			_noteObjects.AddRange(new[]
			{
				typeof(ScsTrace),
				typeof(ScsVerticalStand),
				typeof(ScsTraceBreak),
				typeof(ScsVericalTrace),
				typeof(ElTransformer),
				typeof(ElComplexBoard),
				typeof(ElCase),
				typeof(ElCasePoint),
				typeof(ElBox),
				typeof(ElLighting),
				typeof(ElBoard),
				typeof(ElShieldingUnit),
				typeof(ElLocalControlStation),
				typeof(ElCentralControlStation),
				typeof(ElPushButtonStation),
				typeof(ElSocket),
				typeof(ElSwitch),
				typeof(ElCSwitch),
				typeof(ElEngine),
				typeof(ElHeater),
				typeof(ElDdConsumer),
				typeof(ElComplexConsumer),
				typeof(ElAutomatBox),
				typeof(ElKnifeBox),
				typeof(ElSafeDeviceBox),
				typeof(ElStarterBox),
				typeof(ElFrequenceTransformerBox),
				typeof(ElCompensatorReactivePower),
				typeof(RoomContour),
				typeof(AcadOpeningKit)
			});
		}

		/// <summary>
		/// Entry point that works on a newly created net. Objects and notes load under a wait
		/// cursor that is released before processing starts, and this path always builds groups.
		/// </summary>
		public void ProcessNet()
		{
			var net = _netFactory.NewNet();

			using (_cursor.SetCursor(Cursors.WaitCursor))
			{
				net.Load();
				net.LoadNotes();
			}

			ProcessNet(net, true);
		}

		/// <summary>
		/// The order of steps is fixed: traces are named first, and control-port segment numbers
		/// are assigned before ElControlPort.MarkControlCables runs. Power cables are marked for
		/// all canal types in one call.
		/// </summary>
		public void MarkNet(IAcadNet net, bool isNeedBuildGroups)
		{
			TraceMarkerService.DoTraceMarking(net, isNeedBuildGroups);
			_buildingMarkService.MarkObjects(net);
			MarkControlCabelsSegments(net);
			_elTeEquipmentNumeratorService.MarkEquipment(net);
			MarkObjects(net);
			ElControlPort.MarkControlCables(net);
			_elCableMarkerService.MarkPowerCables(net, DbWireCanals.ScsCanalTypeFlaggedEnumExtension.All());
		}

		private void MarkControlCabelsSegments(IAcadNet net)
		{
			// Groups control ports by CustomerMarking, keeping each group in the order GetNodes
			// returns them.
			var list = new Dictionary<string, List<ElControlPort>>();
			foreach (var cp in net.GetNodes<ElControlPort>())
			{
				var cableSegment = cp.SlavePanel;
				if (cableSegment?.MainAcadNodeOwner == null)    // Столкнулись с кабелем который к  своему "родному" блоку управления не имет отношения
				{
					// A port without a slave panel owner gets number 0 and no suffixes, and it is
					// left out of the grouping.
					cp.ConsumerSegmentNumber = 0;
					cp.ConsumerSegmentNumberDush = string.Empty;
					cp.ConsumerSegmentNumberDot = string.Empty;
					continue;
				}

				if (!list.TryGetValue(cp.CustomerMarking, out var l))
				{
					l = new List<ElControlPort>();
					list.Add(cp.CustomerMarking, l);
				}

				l.Add(cp);
			}

			// Numbers the ports of each marking from 1. Suffixes appear only when a marking has
			// more than one port. Three ports marked alike get 1, 2, 3 with "-1"/".1", "-2"/".2",
			// "-3"/".3", while a lone port gets 1 with empty suffixes.
			foreach (var itm in list)
			{
				var segmentNumber = 1;

				foreach (var cp in itm.Value)
				{
					cp.ConsumerSegmentNumber = segmentNumber;

					if (itm.Value.Count > 1)
					{
						cp.ConsumerSegmentNumberDush = "-" + segmentNumber;
						cp.ConsumerSegmentNumberDot = "." + segmentNumber;
					}
					else
					{
						cp.ConsumerSegmentNumberDush = string.Empty;
						cp.ConsumerSegmentNumberDot = string.Empty;
					}

					++segmentNumber;
				}
			}
		}

		/// <summary> Маркирование схемы </summary>
		private void ProcessNet(IAcadNet net, bool isNeedBuildGroups)
		{
			using (CwPlatform.ResolveNotNull<ICursor>().SetCursor(Cursors.WaitCursor))
			{
				// Groups are built only here. MarkNet below receives false, so the trace marker
				// reads the existing groups instead of building them a second time.
				if (isNeedBuildGroups)
					_groupNetBuilderService.BuildNetGroups(net);

				// Counters are cleared before any marking in this pass.
				_caeMarkableService.ResetCounters();
				_traceRouterService.AutoInstallVerticalTraces<ScsVericalTrace>(net, new EmptyVerticalCanalDataSetter());
				_canalFillerService.FillVerticalCanals(net);
				MarkNet(net, false);
				UpdateNotes(net);
				new AutoAdjustObjectMount(new MountTransformService(VerticalStructHorizontalTraceResolver.Instance, _acadNetService)).AutoMountObjects(net);
				_scsTraceCutService.UpdateCuts(net);
				// Modified model objects are saved after cuts are updated; case installation and
				// the remaining updates run after this save.
				net.ModelObjects.SaveMeModifiedObjects();

				_elDbCaseInstallerService.InstallCases(net);
				_view3DService.UpdateView(net);
				SpecificInstallPowerUpdater.UpdateSpecificInstallPower(net);
				_openingPositionResolverService.UpdateRoomsForOpening(net);
			}
		}

		private void UpdateNotes(IAcadNet net)
		{
			var pattern = _noteService.GetPattern();

			// Matches the exact types in _noteObjects plus any attribute note or text element. The
			// matches are copied into a list before the loop, so note updates iterate over a fixed
			// snapshot rather than the live Nodes collection.
			foreach (var node in net.Nodes.Where(node => _noteObjects.Contains(node.GetType()) || node is AcadAttributeNote || node is AcadTextElement).ToArray().ToList())
			{
				_noteService.UpdateNotes((IAcadNode)(node as AcadNode), pattern);
			}
		}

		private void MarkObjects(IAcadNet net)
		{
			// All ILabeledObject nodes are collected first and marked by a single DoMark call.
			// Counters are reset again here, so this step numbers from a fresh start after the
			// earlier trace marking.
			var markable = new CaeMarkable(_caeMarkableService);
			_caeMarkableService.ResetCounters();

			foreach (var obj in net.GetNodes<ILabeledObject>())
				markable.AddMarkableObject(obj);

			markable.DoMark();
		}

		/// <summary>
		/// Returns a new setter of the same type that ProcessNet passes to
		/// AutoInstallVerticalTraces.
		/// </summary>
		public ITraceDataSetter ProvideEmptyTraceDataSetter() => new EmptyVerticalCanalDataSetter();
	}
}
