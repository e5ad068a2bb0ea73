/*
 * Finds the traces linked to a joint through the net's graph iterator, mapping each to its
 * connection point index on the joint. For each linked trace that has a canal child, it builds a
 * level pipe at the canal's height at the joint's position.
 */
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Prisarix.Common.Guard;
using Prisarix.Acad;

namespace Prisarix.Acad.NetBuilder.VerticalStructObject;

public sealed class VerticalStructHorizontalTraceResolver : IVerticalStructHorizontalTraceResolver
{
    public List<AcadLevelPipe> GetHorizontalTracePipes([NotNull] ITraceVertical vertTrace, IAcadJoint? joint)
    {
        var retVal = new List<AcadLevelPipe>();
        // A missing joint yields an empty list.
        if (joint == null)
        {
            return retVal;
        }

        var traces = GetPipeTraces(vertTrace, joint.AcId);
        foreach (var (pipe, _) in traces)
        {
            // Traces without a canal child are skipped, so the result may be shorter than the
            // trace map.
            if (pipe?.GetChild<ICanalObject>() is var pipeCanal and not null)
            {
                var levelPipe = new AcadLevelPipe
                {
                    Level = pipeCanal.GetHeightByPosition(joint.Position),
                    Pipe = pipe,
                    ThreadId = "WireTrace",
                };
                retVal.Add(levelPipe);
            }
        }

        return retVal;
    }

    public Dictionary<IAcadTrace, int> GetPipeTraces(IAcadObject vertTrace, GlobalId jointId)
    {
        var retVal = new Dictionary<IAcadTrace, int>();
        var connectors = new Dictionary<GlobalId, int>();
        // A null joint id leaves the map empty.
        if (!jointId.IsNull)
        {
            vertTrace.Net.WoHlGraphIterator.GetNodeObjects(out var connIds, out _, jointId);
            Guard.ThrowIf.Variable.IsNull(connIds);
            // The filter skips ids already added, so a repeated id keeps its first connection
            // point index.
            foreach (var connId in connIds.Where(globalId => !connectors.ContainsKey(globalId)))
            {
                connectors[connId] = vertTrace.Net.WoHlGraphIterator.GetCpIndexByNode(jointId, connId);
            }
        }

        foreach (var pair in connectors)
        {
            // Ids that do not open as an AcadTrace are left out.
            if (vertTrace.Net.OpenObject(pair.Key) is AcadTrace trace)
            {
                retVal[trace] = pair.Value;
            }
        }

        return retVal;
    }

    /// <summary>
    /// The class keeps no state, so one shared instance serves every caller.
    /// </summary>
    public static IVerticalStructHorizontalTraceResolver Instance { get; } = new VerticalStructHorizontalTraceResolver();
}
