/*
 * Forwards object linking operations to three native services. Link and unlink calls go to the
 * link manager, event checks and silent mode go to the event checker, and node checks go to the
 * node checker. Only MakeIncutLink transforms its input, passing the position through the scale
 * service first. Error codes return unchanged.
 */
using Prisarix.Acad;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;

namespace Prisarix.Cad.Impl;

/// <summary>
/// Реализация связывания объектов в AutoCAD.
/// </summary>
[Component]
public sealed class AcadWoLinker : IAcadWoLinker
{
    private readonly IWoHLLinkerManager _iwoHlLinkerManager;
    private readonly IAcadEventChecker _acadEventChecker;
    private readonly IWoNodeChecker _woNodeChecker;
    private readonly ICadScaleService _cadScaleService;

    public AcadWoLinker(IWoHLLinkerManager iwoHlLinkerManager, IAcadEventChecker acadEventChecker,
        IWoNodeChecker woNodeChecker, ICadScaleService cadScaleService)
    {
        Guard.ThrowIf.Argument.IsNull(iwoHlLinkerManager);
        Guard.ThrowIf.Argument.IsNull(acadEventChecker);
        Guard.ThrowIf.Argument.IsNull(woNodeChecker);
        Guard.ThrowIf.Argument.IsNull(cadScaleService);
        
        _iwoHlLinkerManager = iwoHlLinkerManager;
        _acadEventChecker = acadEventChecker;
        _woNodeChecker = woNodeChecker;
        _cadScaleService = cadScaleService;
    }

    /// <inheritdoc />
    public ErrCode MakeLink(GlobalId arrWoId, int arrInd, GlobalId tarWoId, int tarInd)
    {
        return _iwoHlLinkerManager.MakeLink(arrWoId, arrInd, tarWoId, tarInd);
    }

    /// <inheritdoc />
    public ErrCode MakeIncutLink(GlobalId connId, Point3d pos, int segId, GlobalId arrWoId, int arrInd)
    {
        // The scale service converts pos for the sheet named by connId.paperId, and the link
        // manager receives that result in place of pos.
        var modelPos = _cadScaleService.GetPointScaledFromModel(connId.paperId, pos);
        return _iwoHlLinkerManager.MakeIncutLink(connId, modelPos, segId, arrWoId, arrInd);
    }

    /// <inheritdoc />
    public ErrCode LinkToNode(GlobalId nodeId, GlobalId objId, int cpInd)
    {
        return _iwoHlLinkerManager.LinkToNode(nodeId, objId, cpInd);
    }

    /// <inheritdoc />
    public ErrCode UnlinkFromNode(GlobalId nodeId, GlobalId objId, int cpInd)
    {
        return _iwoHlLinkerManager.UnlinkFromNode(nodeId, objId, cpInd);
    }

    /// <inheritdoc />
    public ErrCode UnlinkObject(GlobalId objId)
    {
        return _iwoHlLinkerManager.UnlinkObject(objId);
    }

    /// <inheritdoc />
    public ErrCode UnlinkObjectNode(GlobalId objId, int cpInd)
    {
        return _iwoHlLinkerManager.UnlinkObjectNode(objId, cpInd);
    }

    /// <inheritdoc />
    public void CheckEvents()
    {
        // This class keeps no state of its own beyond the four injected services, so event
        // handling depends entirely on the checker.
        _acadEventChecker.CheckEvents();
    }

    /// <inheritdoc />
    public void CommandEnded()
    {
        _acadEventChecker.CommandEnded();
    }

    /// <inheritdoc />
    public void CheckNode(ObjectId nodeId)
    {
        // Unlike CheckNodes, this takes a single ObjectId rather than GlobalId values and calls
        // AddNodeForCheck.
        _woNodeChecker.AddNodeForCheck(nodeId);
    }

    /// <inheritdoc />
    public void CheckNodes(GlobalId[] nodeIds)
    {
        _woNodeChecker.CheckNodes(nodeIds);
    }

    /// <inheritdoc />
    public void SetSilentMode(bool sMode)
    {
        // Both silent mode calls go to the same event checker instance held by this class.
        _acadEventChecker.SetSilentMode(sMode);
    }

    /// <inheritdoc />
    public bool IsSilentMode()
    {
        return _acadEventChecker.IsSilentMode();
    }
}
