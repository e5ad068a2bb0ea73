/*
 * Reconnects slope-trace segments at each joint of a vertical trace to per-height joints. For each
 * joint, it collects the attached segments with their heights at the joint and detaches everything
 * from that joint. It then groups the segments by height and adds each group to the trace joint at
 * the same X and Y and that height.
 */
using System.Collections.Generic;
using System.Linq;

using JetBrains.Annotations;

using Prisarix.Acad.SlopeTraceKit;
using Prisarix.Common.Nets;
using Prisarix.Platform.EmptyCollections;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;
using Prisarix.Acad;

using ISlopeTrace = Prisarix.Acad.SlopeTraceKit.ISlopeTrace;

namespace Prisarix.Acad.NetBuilder;

[Component]
public sealed class VosNetBuilder : ITraceVerticalNetBuilder
{
    public void ProcessVerticalTrace(ITraceVertical? verticalTrace)
    {
        if (verticalTrace == null)
        {
            return;
        }

        var joints = verticalTrace.GetVerticalStructMainObjectJoints();
        foreach (var joint in joints)
        {
            // Joints that are not AcadJoint are skipped.
            if (joint is AcadJoint dataJoint)
            {
                ProcessJoint(verticalTrace, dataJoint);
            }
        }
    }

    private void ProcessJoint(ITraceVertical verticalTrace, IJointObject joint)
    {
        var jointPos = joint.Position;
        var verticalTracePipes = GetVerticalTracePipes(joint);
        // By this point the joint's nodes have already been cleared, even when no segment was
        // found.
        if (verticalTracePipes.Count == 0)
        {
            return;
        }

        var levels = AcadHeightLevel.GetHeightLevels(verticalTracePipes.ToList());
        foreach (var curLevel in levels)
        {
            var level = curLevel.Level;
            // If no joint exists at this height, the pipes of this level stay detached.
            var levelJoint = GetLevelJoint(level, jointPos, verticalTrace.Joints);
            if (levelJoint != null)
            {
                foreach (var pipe in curLevel.LevelPipes)
                {
                    pipe.Pipe.Nodes.Add(levelJoint);
                }
            }
        }
    }

    private IJointObject? GetLevelJoint(
        double height,
        Point3d pos,
        IEnumerable<IDataJoint> joints)
    {
        // Position matching uses exact equality, and joints flagged NotUseInVosLinking are never
        // chosen.
        var levelJointPos = new Point3d(pos.X, pos.Y, height);
        foreach (var joint in joints)
        {
            if (!joint.NotUseInVosLinking && joint.Position == levelJointPos)
            {
                return joint;
            }
        }

        return null;
    }

    private List<AcadLevelPipe> GetVerticalTracePipes(IJointObject joint)
    {
        var retVal = new MagicList<AcadLevelPipe>();
        foreach (var node in joint.Nodes)
        {
            if (node is ITraceSegment { RealTrace: ISlopeTrace trace } segment)
            {
                var levelPipe = new AcadLevelPipe
                {
                    Pipe = segment,
                    Level = trace.GetHeightByPosition(joint.Position),
                };
                retVal.Add(levelPipe);
            }
        }

        // Every node is removed, not only the collected segments, and this happens only after the
        // collection loop has run.
        joint.Nodes.RemoveAll();

        return retVal.ToList();
    }
}
