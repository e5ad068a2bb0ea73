/*
 * Moves cable identifiers from plain GlobalId fields into their matching object references for
 * every node of a freshly loaded net. Convert loads a new net and runs three conversions on each
 * node: user cables, database cable references and route cables on trace segments. Each conversion
 * skips nodes that lack its interface and saves nodes that are AcadObject once it has handled
 * them. A node implementing several of these interfaces is therefore converted and saved once per
 * interface. All the conversions share ConvertId, which moves an id only when it is safe to do so.
 */
using System;
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.Net;
using Prisarix.Common.Nets;
using Prisarix.ObjectLib.WireCommon.Traces.Trace;
using Prisarix.SCS;
using Prisarix.Utils;

namespace Prisarix.ObjectLib.WireCommon.Traces.Wire.CableSegment;

[Component]
public sealed class UserCableConverter : IUserCableConverter
{
    #region Constructors (1)
    public UserCableConverter(IAcadNetFactory netFactory, IEngProjectService projectService)
    {
        _ = Guard.ThrowIf.Argument.IsNull(projectService);
        _ = Guard.ThrowIf.Argument.IsNull(netFactory);

        _netFactory = netFactory;
        _projectService = projectService;
    }
    #endregion Constructors

    #region Public Methods (1)
    [Obsolete]
    public void Convert()
    {
        IAcadNet net = _netFactory.NewNet();
        net.Load();

        // The loop runs over this copied list of nodes rather than over net.Nodes itself.
        List<INode> nodes = [];
        nodes.AddRange(net.Nodes);

        foreach (INode node in nodes)
        {
            ConvertUserCableProvider(node);
            ConvertScsDbCableRef(node);
            ConvertScsSegmentCable(node);
        }
    }
    #endregion Public Methods

    #region Private Methods (4)
    [Obsolete]
    private void ConvertUserCableProvider(INode node)
    {
        if (node is not IUserCableProvider provider)
        {
            return;
        }

        foreach (ScsCustomUserCable cable in provider.UserCables)
        {
            cable.MasterId = ConvertId(cable.MasterId, cable.MasterIdRef);
            cable.OutId = ConvertId(cable.OutId, cable.OutIdRef);
        }
        (node as AcadObject)?.SaveMe();
    }
    [Obsolete]
    private void ConvertScsDbCableRef(INode node)
    {
        if (node is not IScsCableOut cableOut)
        {
            return;
        }
        foreach (ScsDbCableRef cableRef in cableOut.DbCableList)
        {
            cableRef.SegId = ConvertId(cableRef.SegId, cableRef.SegIdRef);
        }
        (node as AcadObject)?.SaveMe();
    }
    [Obsolete]
    private void ConvertScsSegmentCable(INode node)
    {
        if (node is not IScsWireTraceSegment segment)
        {
            return;
        }
        foreach (ScsSegmentCable cable in segment.RouteCables)
        {
            cable.MasterId = ConvertId(cable.MasterId, cable.MasterIdRef);
            cable.OutId = ConvertId(cable.OutId, cable.OutIdRef);
        }
        (node as AcadObject)?.SaveMe();
    }
    [Obsolete]
    private GlobalId ConvertId(GlobalId globalId, AcadObjectRef objectRef)
    {
        if (globalId.IsNull) return globalId;
        if (objectRef.AcId.IsNull && _projectService.HasPaper(globalId.paperId))
        {
            objectRef.AcId = globalId;
            globalId = default;
        }
        return globalId;
    }
    #endregion Private Methods
    #region Fields (2)

    private readonly IAcadNetFactory _netFactory;
    private readonly IEngProjectService _projectService;

    #endregion Fields
}
