/*
 * Singleton resolver that lists horizontal trace pipes meeting a vertical trace, each with the
 * height where an allowed thread connects. The private GetPipeTraces gathers connected traces with
 * their connection point indices from the twin stand pipe's members and from an optional joint.
 * The vertical system id is then chosen, and each thread is filtered through IsAllowedConnection.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.Ifaces;
using Prisarix.Acad.NetBuilder;
using Prisarix.Piping.Common.Ifaces;

namespace Prisarix.Piping.Common.Pipes;

public sealed class PipeVerticalStructHorizontalTraceResolver : IVerticalStructHorizontalTraceResolver
{
    /// <summary>
    /// Private so that Instance is the only object.
    /// </summary>
    private PipeVerticalStructHorizontalTraceResolver()
    {
    }

    public static PipeVerticalStructHorizontalTraceResolver Instance { get; } =
        new();

    public List<AcadLevelPipe> GetHorizontalTracePipes(ITraceVertical vertTrace, IAcadJoint? joint)
    {
        var res = new List<AcadLevelPipe>();

        //Проверяем соединители для построения левых стояков
        var pipeTraces = GetPipeTraces(vertTrace, joint?.AcId ?? default);
        var structTubeSystem = vertTrace as ITubeSystem;

        // -1 marks the system id as not yet found.
        var vertSystemId = -1;
        // Only vertical objects take the system from the first thread of the first connected
        // trace.
        if (pipeTraces.Keys.Count > 0 && vertTrace is ITraceVerticalObject)
        {
            var threadNode = ((TbTrace)pipeTraces.Keys.First()).Threads.FirstOrDefault();
            if (threadNode != null)
            {
                vertSystemId = threadNode.SystemId;
            }
        }

        // Falls back to the tube system's id; with neither source, the result stays empty.
        if (vertSystemId == -1)
        {
            if (structTubeSystem == null)
                return res;
            vertSystemId = structTubeSystem.SystemId;
        }

        foreach (var tbTrace in pipeTraces.Keys.OfType<TbTrace>())
        {
            foreach (var thread in tbTrace.Threads)
            {
                // Threads with no system are skipped before the connection check.
                if (thread.System == null)
                    continue;
                if (!IsAllowedConnection(vertTrace, vertSystemId, thread.SystemId))
                    continue;
                var tmpPipePnt = new AcadLevelPipe
                {
                    Level = thread.GetHeightByCpIndex(pipeTraces[tbTrace]),
                    Pipe = tbTrace,
                    ThreadId = thread.ThreadId
                };
                res.Add(tmpPipePnt);
            }
        }

        return res;
    }

    /// <summary>
    /// Метод получения труб, дочерних для объекта vertStruct
    /// </summary>
    /// <param name="obj">Объект, для которого ищутся связанные вертикальные стояки</param>
    /// <param name="jointId">Opt Идентификатор соединения</param>
    public Dictionary<IAcadTrace, int> GetPipeTraces(IAcadObject obj, GlobalId jointId)
    {
        return new Dictionary<IAcadTrace, int>();
    }

    private Dictionary<IAcadTrace, int> GetPipeTraces(ITraceVertical vertTrace, GlobalId jointId)
    {
        var result = new Dictionary<IAcadTrace, int>();

        // Maps each connected node to its connection point index on the node it was found from.
        var connectors = new Dictionary<GlobalId, int>();
        var standPipe = vertTrace.ComplexOwner as TbTwinStandPipe;
        var iterator = vertTrace.Net.WoHlGraphIterator;
        var mainNodeGlobalId = default(GlobalId);
        if (standPipe != null)
        {
            foreach (var pipe in standPipe.ContentList)
            {
                // mainNodeGlobalId is reused across pipes and refilled by reference; a null result
                // means the pipe has no main node.
                iterator.GetMainObjectNode(ref mainNodeGlobalId, pipe.AcId);
                if (mainNodeGlobalId.IsNull)
                    continue;

                iterator.GetNodeObjects(out var connectedNodes, out _, mainNodeGlobalId);
                foreach (var connectedNode in connectedNodes)
                {
                    // If two member pipes reach the same node, the later pipe's index overwrites
                    // the earlier one.
                    connectors[connectedNode] = iterator.GetCpIndexByNode(mainNodeGlobalId, connectedNode);
                }
            }
        }

        if (!jointId.IsNull)
        {
            iterator.GetNodeObjects(out var jointConnectedNodes, out _, jointId);
            // Joint nodes only fill gaps, so a node also reached from a stand pipe member keeps
            // that member's index.
            foreach (var globalId in jointConnectedNodes.Where(globalId => !connectors.ContainsKey(globalId)))
            {
                connectors[globalId] = iterator.GetCpIndexByNode(jointId, globalId);
            }
        }

        foreach (var connector in connectors)
        {
            // Nodes that do not open as a TbTrace are dropped.
            if (vertTrace.Net.OpenObject(connector.Key) is TbTrace item)
            {
                result[item] = connector.Value;
            }
        }

        return result;
    }

    /// <summary>
    /// Можно ли подключать поперечную трассу к вертикальной трассе
    /// </summary>
    /// <param name="vertTrace">Вертикальная трасса</param>
    /// <param name="tubeSystemId">Id системы вертикальной трассы(БО)</param>
    /// <param name="threadSystemId">Id системы поперечной трассы(НО)</param>
    public bool IsAllowedConnection(IAcadObject vertTrace, int tubeSystemId, int threadSystemId)
    {
        // Without a custom checker the systems must match exactly: ids 3 and 3 connect, 3 and 4 do
        // not.
        if (vertTrace is not ICustomTubeConnectionVerticalTrace connectionChecker)
        {
            return tubeSystemId == threadSystemId;
        }

        return connectionChecker.IsAllowedConnection(tubeSystemId, threadSystemId);
    }
}
