/*
 * Fills an IAcadNet from the drawing's object bank in stages. It clears the net's model
 * repository, opens the bank objects of each registered type id (optionally filtered) and attaches
 * them to contours. It then adds joints to the nodes that own them, and links vertical-structure
 * parts and trace breaks by putting both joints into one connecting segment. The net is the shared
 * state: later stages find objects through net.Nodes and net.GetNodes, so objects must be opened
 * before joints are linked and joints before bridges. A failure to open one object is logged and
 * the loop moves on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.Ifaces;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.Acad.Interop.Dto;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.Net;
using Prisarix.Acad.NetBuilder;
using Prisarix.Acad.Objects;
using Prisarix.Acad.TraceBreaks;
using Prisarix.Acad.VerticalStructures;
using Prisarix.Acad.VerticalStructures.IFaces;
using Prisarix.Common.Nets;
using Prisarix.Data;
using Prisarix.Kit.Reflection;
using Prisarix.Studio.Utils;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;

namespace Prisarix.Acad.NetBuilder;

[Component]
internal sealed class CadNetBuilder : INetBuilder
{
    /// <summary>
    /// Gives object ids per type id; LoadBank is called before every query in this class.
    /// </summary>
    private readonly IWoBankCollection _bank;
    private readonly IAcadHighlightManager _acadHighlightManager;
    /// <summary>
    /// Reports the ids of the nodes connected to an object; LoadJoints opens them and keeps those
    /// that are joints.
    /// </summary>
    private readonly IWoHLGraphIterator _graphIter;
    private readonly IUgoTypes _ugoTypes;
    private readonly IAcadNetService _netService;
    private readonly ITraceSegmentBuilder _traceSegmentBuilder;
    private readonly ITraceVerticalNetBuilder _verticalTraceNetBuilder;

    public CadNetBuilder(ITraceVerticalNetBuilder verticalTraceNetBuilder,
        ITraceSegmentBuilder traceSegmentBuilder, IWoHLGraphIterator woHLGraphIterator, IAcadNetService netService,
        IWoBankCollection bank, IUgoTypes ugoTypes, IAcadHighlightManager acadHighlightManager)
    {
        _verticalTraceNetBuilder = verticalTraceNetBuilder;
        _traceSegmentBuilder = traceSegmentBuilder;
        _graphIter = woHLGraphIterator;
        _netService = netService;
        _bank = bank;
        _ugoTypes = ugoTypes;
        _acadHighlightManager = acadHighlightManager;
    }

    /// <summary>
    /// Opens only the ids the bank returns for the fixed type id 5, without clearing the net first.
    /// A null id array ends the method quietly. Each OpenObject failure is logged with the
    /// text-note type and the id count, and the loop continues.
    /// </summary>
    public void LoadNotes(IAcadNet net)
    {
        Guard.ThrowIf.Argument.IsNull(net, nameof(net));

        var failedObjects = new List<GlobalId>();
        _bank.LoadBank();

        _bank.GetBankColl(out var ids, 5);
        if (ids == null)
            return;

        foreach (var id in ids)
        {
            try
            {
                net.OpenObject(id);
            }
            catch (Exception ex)
            {
                var params_ = $"Type id is: {AcadDevices.TextNote}\n" +
                              $"Object count is: {ids.Length}";
                ExceptionLogger.Log(ex, params_);
                failedObjects.Add(id);
            }
        }
    }

    /// <summary>
    /// Full load. The repository is cleared and the contour-attachment flag reset before
    /// LoadObjects attaches the new objects. Updates are batched between BeginUpdate and EndUpdate.
    /// An exception in any stage is logged and skips the remaining stages, but EndUpdate still runs
    /// and OnLoadNet still fires.
    /// </summary>
    public void Load(IAcadNet net, bool is3D, Predicate<int> typePredicate)
    {
        Guard.ThrowIf.Argument.IsNull(net, nameof(net));

        ((IModelRepositoryInternal)net.ModelObjects).Clear();
        ((IModelAreaDataInternal)net.ModelAreaData).ObjectAttahed = false;
        net.ModelObjects.BeginUpdate();

        DbEmptyObjectManager.RefreshEmptyObjects();

        try
        {
            LoadObjects(net, typePredicate);
            AcadNet.OnLoadObjects?.Invoke(net, EventArgs.Empty);
            // explodeTrace is true here, so every trace is also split into segments.
            LoadObjectsJoints(net, true);
            // Vertical-structure heights and dynamic rebuilds run only for a 2D load.
            if (!is3D)
                LoadVerticalStructObjects(net);

            // Runs after joints are loaded, because bridging reads each part's joints.
            ConnectVerticalStructures(net, is3D);
            ConnectTraceBreaks(net);
        }
        catch (Exception ex)
        {
            ExceptionLogger.Log(ex);
        }
        finally
        {
            net.ModelObjects.EndUpdate();
        }

        AcadNet.OnLoadNet?.Invoke(net, EventArgs.Empty);
    }

    /// <summary>
    /// For each vertical trace, heights are refreshed from the floor, and dynamic structures are
    /// rebuilt and passed to the vertical trace builder. Modified objects are saved once after the
    /// loop.
    /// </summary>
    private void LoadVerticalStructObjects(IAcadNet net)
    {
        var traces = net.GetNodes<ITraceVertical>();
        foreach (var t in traces)
        {
            // The as-cast yields null for other trace kinds, and ProcessVerticalStructureObject
            // ignores null.
            ProcessVerticalStructureObject(t as IVerticalStructureObject);
            if (t is IDynamicStructure structure)
            {
                structure.UpdateStructure();
                _verticalTraceNetBuilder.ProcessVerticalTrace(t);
            }
        }

        net.ModelObjects.SaveMeModifiedObjects();
    }

    /// <summary>
    /// Links joints for nodes already in the net without rebuilding trace segments.
    /// </summary>
    public void LoadJointsLinksInExistingNet(IAcadNet net)
    {
        LoadObjectsJoints(net, false);
    }

    /// <summary>
    /// Same reset as Load, but it only opens objects of every type (no filter) and attaches them to
    /// contours. There is no BeginUpdate, no OnLoadObjects event and no joint or bridge stage.
    /// </summary>
    public void LightLoad(IAcadNet net)
    {
        ((IModelRepositoryInternal)net.ModelObjects).Clear();
        ((IModelAreaDataInternal)net.ModelAreaData).ObjectAttahed = false;
        DbEmptyObjectManager.RefreshEmptyObjects();
        try
        {
            LoadObjects(net, null);
        }
        catch (Exception ex)
        {
            ExceptionLogger.Log(ex);
        }

        AcadNet.OnLoadNet?.Invoke(net, EventArgs.Empty);
    }

    /// <summary>
    /// Like LightLoad, but it opens only the objects the bank reports for the current paper.
    /// </summary>
    public void LoadCurrentDocument(IAcadNet net)
    {
        ((IModelRepositoryInternal)net.ModelObjects).Clear();
        ((IModelAreaDataInternal)net.ModelAreaData).ObjectAttahed = false;
        DbEmptyObjectManager.RefreshEmptyObjects();
        try
        {
            LoadCurrentPaperObjects(net);
        }
        catch (Exception ex)
        {
            ExceptionLogger.Log(ex);
        }

        AcadNet.OnLoadNet?.Invoke(net, EventArgs.Empty);
    }

    /// <summary>
    /// Walks every registered type id and skips null or empty id arrays. Contour attachment runs
    /// once, after objects of all types are open.
    /// </summary>
    private void LoadCurrentPaperObjects(IAcadNet net)
    {
        _bank.LoadBank();
        var failedObjects = new List<GlobalId>();
        var typeIds = _ugoTypes.GetTypeIds();
        GlobalId[]? ids = default;
        foreach (int typeId in typeIds)
        {
            _bank.GetCurrentPaperObjects(out ids, typeId);
            if (ids == null || ids.Length == 0)
                continue;

            foreach (var id in ids)
            {
                try
                {
                    net.OpenObject(id);
                }
                catch (Exception ex)
                {
                    var params_ = $"Type id is: {typeId}\n" +
                                  $"Object count is: {ids.Length}";
                    ExceptionLogger.Log(ex, params_);
                    failedObjects.Add(id);
                }
            }
        }

        net.ModelAreaData.AttachObjectsToContours();
    }

    /// <summary>
    /// Reads the full bank collection per type, after NeedLoad decides whether the type is wanted.
    /// </summary>
    private void LoadObjects(IAcadNet net, Predicate<int>? typeFilterPredicate)
    {
        _bank.LoadBank();
        var failedObjects = new List<GlobalId>();
        var typeIds = _ugoTypes.GetTypeIds();
        foreach (int typeId in typeIds)
        {
            if (NeedLoad(typeFilterPredicate, typeId) == false)
                continue;

            _bank.GetBankColl(out var ids, typeId);
            if (ids == null || ids.Length == 0)
                continue;

            foreach (var id in ids)
            {
                try
                {
                    net.OpenObject(id);
                }
                catch (Exception ex)
                {
                    var params_ = $"Type id is: {typeId}\n" +
                                  $"Object count is: {ids.Length}";
                    ExceptionLogger.Log(ex, params_);
                    failedObjects.Add(id);
                }
            }
        }

        net.ModelAreaData.AttachObjectsToContours();
    }

    private void LoadObjectsJoints(IAcadNet net, bool explodeTrace)
    {
        // Joint nodes are excluded, so only non-joint nodes receive joints. The list is
        // materialised first, so the loop runs over a fixed snapshot while LoadJoints opens
        // further objects into the net.
        foreach (var acadObj in net.Nodes.OfType<IAcadNode>().Where(n => n is not IAcadJoint).ToList())
            LoadJoints(acadObj, explodeTrace);
    }

    /// <summary>
    /// Ids that do not open as an IAcadJoint are ignored. With explodeTrace set, a trace is then
    /// split into segments after its joints are attached.
    /// </summary>
    private void LoadJoints(IAcadObject acadObj, bool explodeTrace)
    {
        var net = ((INetObject)acadObj).Net;
        _graphIter.GetConnectionNodes(out var ids, acadObj.AcId);
        foreach (var id in ids)
            if (net.OpenObject(id) is IAcadJoint joint)
                ((INode)acadObj).Nodes.Add(joint);

        if (explodeTrace && acadObj is IAcadTrace trace)
            _traceSegmentBuilder.BuildSegments(trace);
    }

    /// <summary>
    /// Area contour types always load, even when the predicate rejects them; with no predicate
    /// every type loads. Example: with the predicate t =&gt; t == 7, a contour type id 3 still
    /// loads and a non-contour id 4 does not.
    /// </summary>
    private bool NeedLoad(Predicate<int>? typeFilterPredicate, int typeId)
    {
        var type = _ugoTypes.GetTypeById(typeId);
        if (typeof(IAreaContour).IsAssignableFrom(type))
            return true;

        if (typeFilterPredicate == null)
            return true;

        return typeFilterPredicate(typeId);
    }

    private void ProcessVerticalStructureObject(IVerticalStructureObject vertStrObj)
    {
        vertStrObj?.UpdateHeightByFloor();
    }

    /// <summary>
    /// FillVerticalStructures must run first to build the buildings list. Parts are connected per
    /// model object, and changes are saved after each building.
    /// </summary>
    private void ConnectVerticalStructures(IAcadNet net, bool is3D)
    {
        net.ModelVerticalStructData.FillVerticalStructures();
        foreach (var building in net.ModelVerticalStructData.VerticalStructuresBuildings)
        {
            var objects = building.GetChildren<VerticalStructuresModelObject>();
            foreach (var instance in objects)
            {
                var parts = instance.Parts;
                ConnectVerticalStructureParts(parts, is3D);
            }

            net.ModelObjects.SaveMeModifiedObjects();
        }
    }

    /// <summary>
    /// First computes each part's absolute position from its UP joint (2D) or main joint (3D), or
    /// null when the joint or floor data is missing. Each part except the last then takes its DOWN
    /// joint (2D) or main joint (3D). The matcher picks a part index from those positions, and that
    /// part's UP or main joint is bridged to it through the current part's BridgeSegment.
    /// </summary>
    private void ConnectVerticalStructureParts(IReadOnlyList<IVerticalStructureObject> parts, bool is3D)
    {
        var partBelowPositions = parts
            .Select(p =>
            {
                var joint = is3D ? GetMainJoint(p) : GetJoint(p, AcadJointType.UP);
                return joint == null ? null : GetRealPosition(joint, p);
            })
            .ToList();

        // With zero or one part the loop body never runs.
        for (var j = 0; j < parts.Count - 1; j++)
        {
            var currentPart = parts[j];
            var upJoint = is3D ? GetMainJoint(currentPart) : GetJoint(currentPart, AcadJointType.DOWN);
            if (upJoint == null)
                continue;

            var realPositionUp = GetRealPosition(upJoint, currentPart);
            var downPartIndex = VerticalStructureBridgeMatcher.ChooseBelowIndex(j, realPositionUp, partBelowPositions);

            var downPart = parts[downPartIndex];
            var downJoint = is3D ? GetMainJoint(downPart) : GetJoint(downPart, AcadJointType.UP);
            // Skips parts without the needed joint and pairs for which IsBridge already reports a
            // bridge.
            if (downJoint == null || upJoint.IsBridge(downJoint))
                continue;

            AddBridge(downJoint, upJoint, currentPart.BridgeSegment);
        }
    }

    /// <summary>
    /// Converts a joint position to an absolute one: the floor marker's AreaPosition is subtracted
    /// and the floor's absolute height is added to Z. Example: joint (120, 40, 2.5), marker (100,
    /// 0, 0), floor height 9 gives (20, 40, 11.5). Returns null when there is no floor contour or
    /// marker.
    /// </summary>
    private static Point3d? GetRealPosition(IJointObject joint, IVerticalStructureObject part)
    {
        var floorContour = part.FloorContour;
        if (floorContour == null)
            return null;

        var floorMarker = GetFloorMarker(part, floorContour);
        if (floorMarker == null)
            return null;

        var position = joint.Position - floorMarker.AreaPosition;
        return new Point3d(position.X, position.Y, position.Z + floorContour.FloorAbsolutHeight);
    }

    /// <summary>
    /// Finds the marker whose contour has the floor's AcId. If that marker is not the main one, it
    /// returns the main marker on the same paper with the same label, or null.
    /// </summary>
    private static IFloorMarker? GetFloorMarker(IAcadObject owner, IBuildingModelFloorContour floor)
    {
        var markerList = ((INetObject)owner).Net.GetNodes<IFloorMarker>();
        var ownMarker = markerList.FirstOrDefault(m => m.GetContour<IBuildingModelFloorContour>()?.AcId == floor.AcId);
        if (ownMarker == null)
            return null;
        if (ownMarker.IsMainFloorMarker)
            return ownMarker;
        return markerList.FirstOrDefault(m => m.IsMainFloorMarker
                                              && m.AcId.paperId == ownMarker.AcId.paperId
                                              && m.MarkerLabel == ownMarker.MarkerLabel);
    }

    /// <summary>
    /// Falls back to the UP joint when the net service reports no main joint.
    /// </summary>
    private IJointObject? GetMainJoint(ITraceVertical part) =>
        _netService.GetMainObjectJoint(part) ?? GetJoint(part, AcadJointType.UP);

    /// <summary>
    /// A bridge is the segment holding both joints in its Nodes, the first joint added before the
    /// second.
    /// </summary>
    private void AddBridge(INode fJoint, INode sJoint, INode bridgeSeg)
    {
        bridgeSeg.Nodes.Add(fJoint);
        bridgeSeg.Nodes.Add(sJoint);
    }

    /// <summary>
    /// Groups with fewer than two breaks are skipped. The first break's CentralJoint is the hub,
    /// and each break in the group, the first included, is bridged to it. The break's segment takes
    /// the break's length before the joints are added. Changes are saved once at the end.
    /// </summary>
    private void ConnectTraceBreaks(IAcadNet net)
    {
        foreach (var trBreaks in TraceBreaksService.FillNetTraceBreaks(net))
        {
            if (trBreaks.Value.Count < 2)
                continue;

            var centralJoint = trBreaks.Value[0].CentralJoint;
            foreach (var trBreak in trBreaks.Value)
            {
                var traceBreakJoint = _netService.GetMainObjectJoint(trBreak);
                if (traceBreakJoint == null || centralJoint.IsBridge(traceBreakJoint))
                    continue;

                var segment = trBreak.Segment;
                segment.SegmentLength = trBreak.Length;

                AddBridge(traceBreakJoint, centralJoint, trBreak.Segment);
            }
        }

        net.ModelObjects.SaveMeModifiedObjects();
    }

    /// <summary>
    /// A single joint is returned whatever its type. Otherwise the first joint of the requested
    /// type is returned, or null.
    /// </summary>
    private IJointObject? GetJoint(ITraceVertical vStrObj, AcadJointType jointType)
    {
        var joints = vStrObj.Joints;
        if (joints.Count == 1)
            return joints[0];

        return joints.FirstOrDefault(j => j.JointTraceType == jointType);
    }
}
