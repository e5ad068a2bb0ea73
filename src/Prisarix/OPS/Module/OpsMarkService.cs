/*
 * Recalculates and labels the objects of a net, then refreshes their notes. ProcessNet loads the
 * whole drawing with its notes into a new net when none is passed. It then calculates currents,
 * runs building marking and fire-zone marking, renumbers labeled objects, and updates notes on
 * nodes of the types registered in Initialize. Modified objects are saved in a finally block, so
 * they are written even when a step throws. Initialize must fill the type list first; with an
 * empty list no notes are updated.
 */
using Prisarix.Acad;
using Prisarix.Acad.Ifaces;
using Prisarix.Acad.Net;
using Prisarix.Acad.Objects;
using Prisarix.CAE;
using Prisarix.CAE.MarkService;
using Prisarix.CAE.Module.BuildingModel.RoomServices;
using Prisarix.Common.Guard;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.CAE.Objects.Opening;
using Prisarix.ModuleBase;
using Prisarix.ObjectLib.WireCommon.ScsPanel.Panel;
using Prisarix.ObjectLib.WireCommon.Traces.Trace;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Interfaces.OpsDeviceShells.BoxStuff;
using Prisarix.OPS.Interfaces.OpsDeviceShells.FireAlarm;
using Prisarix.OPS.Interfaces.OpsDeviceShells.GuardAlarm;
using Prisarix.OPS.Interfaces.OpsDeviceShells.VideoSurveillance;
using Prisarix.OPS.Module.PointSensorZones;
using Prisarix.SCS;
using Prisarix.Studio.NoteCore;
using Prisarix.Utils;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Prisarix.OPS.Module;

[Component]
public sealed class OpsMarkService(IOpsCurrentService opsCurrentService,
		IBuildingMarkService buildingMarkService,
		INoteService noteService,
		ICaeMarkableService caeMarkableService,
		ICursor cursor,
		IAcadNetFactory netFactory,
		ICaeMarkableService markableService,
		IOpsFireZoneDevicesMarkService fireZoneDevicesMarkService)
	: CwComponent, IOpsMarkService
{
	private readonly IOpsCurrentService _opsCurrentService =
		Guard.ThrowIf.Argument.IsNull(opsCurrentService);
	private readonly IBuildingMarkService _buildingMarkService =
		Guard.ThrowIf.Argument.IsNull(buildingMarkService);
	private readonly INoteService _noteService =
		Guard.ThrowIf.Argument.IsNull(noteService);

	private readonly ICaeMarkableService _caeMarkableService =
		Guard.ThrowIf.Argument.IsNull(caeMarkableService);

	private readonly ICursor _cursor =
		Guard.ThrowIf.Argument.IsNull(cursor);
	private readonly IAcadNetFactory _netFactory =
		Guard.ThrowIf.Argument.IsNull(netFactory);
	private readonly ICaeMarkableService _markableService =
		Guard.ThrowIf.Argument.IsNull(markableService);
	private readonly IOpsFireZoneDevicesMarkService _fireZoneDevicesMarkService =
		Guard.ThrowIf.Argument.IsNull(fireZoneDevicesMarkService);

	/// <summary>
	/// Types whose nodes get their notes refreshed; matching is by assignability, so derived types
	/// and implementers also count.
	/// </summary>
	private readonly List<Type> _noteObjects = [];

	public override void Initialize()
	{
		_noteObjects.Add(typeof(IOpsFirePointSensor));
		_noteObjects.Add(typeof(IOpsGuardAnnunciator));
		_noteObjects.Add(typeof(IOpsController));
		_noteObjects.Add(typeof(IOpsLinearFpsComplex));
		_noteObjects.Add(typeof(IOpsControlDevice));
		_noteObjects.Add(typeof(IOpsNotifier));
		_noteObjects.Add(typeof(IOpsExecutiveDevice));
		_noteObjects.Add(typeof(IOpsBusEndDevice));
		_noteObjects.Add(typeof(IOpsSystemControlAccessDevice));
        _noteObjects.Add(typeof(ScsTrace));
        _noteObjects.Add(typeof(ScsVericalTrace));
		_noteObjects.Add(typeof(ScsVerticalStand));
		_noteObjects.Add(typeof(ScsTraceBreak));
        _noteObjects.Add(typeof(ScsShellDistr));

		_noteObjects.Add(typeof(IOpsBusBox));
		_noteObjects.Add(typeof(IOpsStarBox));
		_noteObjects.Add(typeof(IOpsStarBoxSlotSocketHub));
		_noteObjects.Add(typeof(Prisarix.OPS.Interfaces.OpsDeviceShells.IOpsControlAndOperationDevice));

		_noteObjects.Add(typeof(IOpsSecurityCamera));
		_noteObjects.Add(typeof(IOpsVideoDevice));
		_noteObjects.Add(typeof(IOpsReservePowerSupply));
		_noteObjects.Add(typeof(IOpsShortCircuitProtectionDevice));
		_noteObjects.Add(typeof(IOpsLinearSensorSender));
        _noteObjects.Add(typeof(IOpsOptoelectronicActiveTwoBlockReceiver));
        _noteObjects.Add(typeof(IOpsOptoelectronicActiveTwoBlockSender));
        _noteObjects.Add(typeof(IOpsRadioTwoBlockReceiver));
		_noteObjects.Add(typeof(IOpsRadioTwoBlockSender));
		_noteObjects.Add(typeof(IOpsShell));
		_noteObjects.Add(typeof(RoomContour));
		_noteObjects.Add(typeof(IOpsLinearSensorReceiver));
        _noteObjects.Add(typeof(IOpsSoundEmitter));
        _noteObjects.Add(typeof(AcadOpeningKit));
        _noteObjects.Add(typeof(AcadAttributeNote));
        _noteObjects.Add(typeof(AcadTextElement));
    }


	public void ProcessNet(IAcadNet net)
	{
		// The cursor set here is restored when the using block ends, including on an exception.
		using (_cursor.SetCursor())
		{
			// A null net means the whole drawing: objects are loaded with Load(null), then the
			// notes.
			if (net == null)
			{
				net = _netFactory.NewNet();
				net.Load(null);
                net.LoadNotes();
			}
			try
			{
				_opsCurrentService.CalculateCurrents(net);
				_buildingMarkService.MarkObjects(net);
				_fireZoneDevicesMarkService.MarkObjects(net);
				UpdateNotes(net);
			}
			finally
			{
				// Runs even after a failed step, so changes from the steps that finished are still
				// saved.
				net.ModelObjects.SaveMeModifiedObjects();
			}
		}
	}

	public void ProcessNet()
	{
		ProcessNet(null);
	}

	private void UpdateNotes(IAcadNet net)
	{
		// One pattern is fetched and used for every node.
		NotePattern pattern = _noteService.GetPattern();
		// Labels are assigned before the notes are refreshed, so the notes are built after
		// numbering.
		MarkObjects(net);
        // The loop runs over a copied list, so changes to net.Nodes during note updates do not
        // affect it.
        var nodes = net.Nodes.ToList();

        foreach (var node in nodes)
        {
             if (IsNoteObject(node.GetType()))
             {
				 _noteService.UpdateNotes(node as IAcadNode, pattern);
             }
        }
    }

    private bool IsNoteObject(Type type)
    {
		// A node qualifies only if it matches a registered type and also derives from AcadNode; a
		// registered interface implemented by a non-AcadNode type is skipped.
		return _noteObjects.Any(t => t.IsAssignableFrom(type)) && typeof(AcadNode).IsAssignableFrom(type);
	}

	private void MarkObjects(IAcadNet net)
	{
		// Counters are reset so that numbering starts again on each run.
		_caeMarkableService.ResetCounters();
		// Every ILabeledObject node in the net is collected, then DoMark numbers them all in one
		// pass.
		var caeMarkable = new CaeMarkable(_markableService);

        foreach (var node in net.Nodes)
        {
            if(node is ILabeledObject labeledObject)
                caeMarkable.AddMarkableObject(labeledObject);
        }

		caeMarkable.DoMark();
	}
}
