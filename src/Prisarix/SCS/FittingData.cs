/*
 * Collects the arms of a fitting: each trace at the fitting's main joint that carries a canal,
 * along with which end of the trace touches the joint, the direction at that end and the trace
 * orientation. The constructor resolves the joint through the net service and fills Arms from it.
 * It then passes itself to the type qualifier, which runs even when no joint is found and Arms is
 * empty.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Common.Nets;
using Prisarix.Extensions;
using Prisarix.ObjectLib.WireCommon.Canals;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals;
using Prisarix.Platform;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;

namespace Prisarix.SCS;

public sealed class FittingData
{
    public FittingData(ScsFitting fitting, IFittingTypeQualifier typeQualifier)
        : this(fitting, typeQualifier, CwPlatform.ResolveNotNull<IAcadNetService>())
    {
    }

    public List<FittingArmData> Arms { get; } = [];

    public FittingData(ScsFitting fitting, IFittingTypeQualifier typeQualifier, IAcadNetService acadNetService)
    {
        Fitting = fitting;
        if (acadNetService.GetMainObjectJoint(fitting) is { } joint)
        {
            FillTraceSegments(joint);
        }

        typeQualifier.AutoSetFittingType(this);
    }

    public GlobalId nodeId { get; set; }
    /// <summary>
    /// For an AcadNode, the net graph is queried for the objects at the node, and each trace end is
    /// checked against the node id. For any other node, only its trace segments are read, leaving
    /// CpInd at 0 and Direction and Orienation at their defaults.
    /// </summary>
    private void FillTraceSegments(INode node)
    {
        var treeNode = node as AcadNode;
        // Reset first, so a node that is not an AcadNode leaves nodeId empty.
        nodeId = new GlobalId();
        Arms.Clear();
        if (treeNode != null)
        {
            var iter = treeNode.Net.WoHlGraphIterator;
            nodeId = treeNode.AcId;
            iter.GetNodeObjects(out var retObjList, out _, treeNode.AcId);

            GlobalId node0 = default, node1 = default;
            foreach (var retObj in retObjList)
            {
                if (treeNode.Net.OpenObject(retObj) is not ScsTrace trace)
                {
                    continue;
                }

                var canal = ScsCanalAutoLink.GetTraceCanal(trace);
                if (canal == null)
                {
                    continue;
                }

                var tmpTraceObject = new FittingArmData(trace, canal) { CpInd = -1 };
                iter.GetNode(out node0, retObj, 0);
                iter.GetNode(out node1, retObj, 1);
                if (node0 == nodeId)
                {
                    tmpTraceObject.CpInd = 0;
                }

                // Checked after end 0, so a trace with both ends at this node gets CpInd 1. A
                // value of -1 means neither end matched, and Direction is then left unset.
                if (node1 == nodeId)
                {
                    tmpTraceObject.CpInd = 1;
                }

                if (tmpTraceObject.CpInd != -1)
                {
                    tmpTraceObject.Direction = GetTraceEndInfo(retObj, tmpTraceObject.CpInd, treeNode.Net);
                }

                tmpTraceObject.Orienation = trace.Orientation;
                Arms.Add(tmpTraceObject);
            }
        }
        else
        {
            var traces = node.Nodes.OfType<ITraceSegment>();
            foreach (var traceSegment in traces)
            {
                if (traceSegment.RealTrace is ScsTrace trace)
                {
                    var canal = ScsCanalAutoLink.GetTraceCanal(trace);
                    if (canal != null)
                    {
                        Arms.Add(new FittingArmData(trace, canal));
                    }
                }
            }
        }
    }

    public ScsFitting Fitting { get; }

    /// <summary>
    /// Arm canals are never null, because traces without a canal are skipped while filling.
    /// </summary>
    public List<FittingArmData> GetArms(ScsCanalTypeEnum canalType) => Arms.Where(arm => arm.Canal.CanalType == canalType).ToList();

    public static Point3d GetTraceEndInfo(GlobalId id, int cpId, IAcadNet net)
    {
        Point3d direction;
        using (var od = net.ObjectDataAccess.GetObjectDataAccess(id))
        {
            direction = od.WoConnector.Direction(cpId);
        }

        // The connector direction at end 1 is negated; e.g. (1,0,0) read at end 1 is returned as
        // (-1,0,0).
        if (cpId == 1)
        {
            direction *= -1;
        }

        return direction;
    }

    /// <summary>
    /// Values of <see cref="FittingArmData.CpInd"/>: the end of the arm's trace that meets the fitting.
    /// </summary>
    public static class ArmInd
    {
        /// <summary>The trace starts at the fitting (its end 0).</summary>
        public const int Start = 0;

        /// <summary>The trace finishes at the fitting (its end 1).</summary>
        public const int Finish = 1;
    }

    public sealed class FittingArmData
    {
        public FittingArmData(ScsTrace trace, IScsCanal canal)
        {
            Trace = trace;
            Canal = canal;
        }

        public ScsTrace Trace { get; }
        public IScsCanal Canal { get; }
        public TraceMountType MountType => Trace.MountType;

        public int CpInd { get; set; }
        public Point3d Direction { get; set; }
        public Orientation Orienation { get; set; }
    }
}
