/*
 * Hooks into net loading so that each loaded net is tidied and annotated before use. The handler
 * registered in Initialize first deletes group segments of both kinds that have no group. It then
 * rebuilds every trace segment's group list from the group segments found in the canal of its real
 * trace.
 */
using Prisarix.Acad;
using Prisarix.Acad.Net;
using Prisarix.CAE;
using Prisarix.Common.Nets;
using Prisarix.ModuleBase;
using Prisarix.SCS;
using Prisarix.Utils;
using System;
using System.Linq;

namespace Prisarix.ObjectLib.WireCommon.CaeFider.NetTools;
[Component]
public sealed class ElDeijkstraBridgeInitService : CwComponent
{
    private readonly IAcadNetFactory _netFactory;
    public ElDeijkstraBridgeInitService(IAcadNetFactory netFactory)
    {
        Guard.ThrowIf.Argument.IsNull(netFactory, nameof(netFactory));
        _netFactory = netFactory;
    }

    public override void Initialize()
    {
        _netFactory.OnLoadNet(OnLoadNet);
    }

    private void OnLoadNet(object? sender, EventArgs arg)
    {
        if (sender is not IAcadNet net)return;
        DeleteEmtyGs(net);
        FillTraceSegmentsByGroupInfo(net);
    }

    private void DeleteEmtyGs(IAcadNet net)
    {
        foreach (ElGroupSegment seg in net.GetNodes<ElGroupSegment>().Where(seg => seg.Group==null))
            seg.Delete();
        foreach (ElBanGroupSegment seg in net.GetNodes<ElBanGroupSegment>().Where(seg => seg.Group == null))
            seg.Delete();
    }

    private void FillTraceSegmentsByGroupInfo(IAcadNet net)
    {
        foreach (INode node in net.Nodes)
        {
            if (node is not ITraceSegment bridge)continue;
            // Groups are cleared before any check, so a segment whose real trace is not an
            // ScsTrace, or has no canal, ends up with no groups.
            bridge.Groups.Clear();
            if (bridge.RealTrace is not ScsTrace trace) continue;
            ScsCanal? canal = trace.GetChild<ScsCanal>();
            if (canal is null) continue;
            foreach (ElGroupSegment segment in canal.GetChildren<ElGroupSegment>())
            {
                if (segment.Group is not null)
                    bridge.Groups.Add(segment.Group);
            }
        }
    }
}
