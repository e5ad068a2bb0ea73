/*
 * Exposes a drive object's update bracketing and its graphics and 3D-parts views to CAD code. It
 * passes its own paper-id source and scale service on to each view wrapper it creates.
 */
using Prisarix.Acad;

namespace Prisarix.Cad.Impl;

public sealed class WoCadDrawContext : Prisarix.Acad.CadWoIfaces.IWoCadDrawContext
{
    private readonly IWsWoWrapper _wsWoWrapper;

    private readonly ICadScaleService _cadScaleService;

    private readonly Prisarix.Acad.Interop.Interface.IWoDrive _woDrive;

    public WoCadDrawContext(IWsWoWrapper woWsWoWrapper, ICadScaleService cadScaleService, Prisarix.Acad.Interop.Interface.IWoDrive woDrive)
    {
        Guard.ThrowIf.Argument.IsNull(woWsWoWrapper, nameof(woWsWoWrapper));
        Guard.ThrowIf.Argument.IsNull(cadScaleService, nameof(cadScaleService));
        Guard.ThrowIf.Argument.IsNull(woDrive, nameof(woDrive));
        _wsWoWrapper = woWsWoWrapper;
        _cadScaleService = cadScaleService;
        _woDrive = woDrive;
    }

    /// <summary>
    /// BeginUpdate and EndUpdate forward straight to the drive, and the bool from EndUpdate is
    /// returned as is.
    /// </summary>
    public void BeginUpdate(Prisarix.Acad.AcadNodeUpdateMode updateMode) => _woDrive.BeginUpdate(updateMode);

    public bool EndUpdate() => _woDrive.EndUpdate();

    public Prisarix.Acad.CadWoIfaces.IWoCadGraphic WoGraphic
    {
        get
        {
            // Each read fetches the view from the drive and builds a new WoCadGraphic, so two
            // reads give two distinct wrappers over whatever GetWo returns at that moment.
            var woWoViewGraphicsSimplified = _woDrive.GetWo().GetWoViewGraphicsSimplified();
            return new WoCadGraphic(_wsWoWrapper, _cadScaleService, woWoViewGraphicsSimplified);
        }
    }
    public Prisarix.Acad.CadWoIfaces.IWoCadView3DParts Wo3DParts
    {
        get
        {
            // The 3D parts view follows the same pattern, with a new wrapper on every read.
            var woWoView3DPartsSimplified = _woDrive.GetWo().GetWoView3DPartsSimplified();
            return new WoCadView3dParts(_wsWoWrapper, _cadScaleService, woWoView3DPartsSimplified);
        }
    }
}
