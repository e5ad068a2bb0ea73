/*
 * Adds lines, arcs, hatches and wipeouts to an element's view graphics, converting their geometry
 * at the current paper's scale before forwarding it. The localCs flag on each drawing call selects
 * the conversion: true uses the ToPaper conversions, false uses the FromModel ones, and the flag
 * itself is also forwarded unchanged. Visibility and clearing pass straight through to the view.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;

namespace Prisarix.Cad.Impl;

public sealed class WoCadGraphic : Prisarix.Acad.CadWoIfaces.IWoCadGraphic
{
    private readonly IWsWoWrapper _wsWoWrapper;

    private readonly ICadScaleService _cadScaleService;

    private readonly Prisarix.Acad.Interop.Interface.IWoViewGraphicSimplified _woViewGraphicSimplified;

    public WoCadGraphic(IWsWoWrapper woWsWoWrapper, ICadScaleService cadScaleService, Prisarix.Acad.Interop.Interface.IWoViewGraphicSimplified woViewGraphicSimplified)
    {
        Guard.ThrowIf.Argument.IsNull(woWsWoWrapper, nameof(woWsWoWrapper));
        Guard.ThrowIf.Argument.IsNull(cadScaleService, nameof(cadScaleService));
        Guard.ThrowIf.Argument.IsNull(woViewGraphicSimplified, nameof(woViewGraphicSimplified));
        _wsWoWrapper = woWsWoWrapper;
        _cadScaleService = cadScaleService;
        _woViewGraphicSimplified = woViewGraphicSimplified;
    }

    public bool WoGraphicsVisible
    {
        // Read and write use two overloads of WoGraphicsVisible on the view.
        get => _woViewGraphicSimplified.WoGraphicsVisible();
        set => _woViewGraphicSimplified.WoGraphicsVisible(value);
    }

    public void WoGraphicsClear()
        => _woViewGraphicSimplified.WoGraphicsClear();

    public void WoGraphicsAddLine(Prisarix.Utils.Point3d.Point3d pos1, Prisarix.Utils.Point3d.Point3d pos2, string lName, string threadId,
        bool isLastPointConnected, int cpInd, bool localCs)
    {
        var paperId = _wsWoWrapper.GetPaperId();
        // With localCs true, both endpoints go through GetPointScaledToPaper; with false, they go
        // through GetPointScaledFromModel. The name, threadId, connection flag and cpInd are never
        // converted.
        if (localCs)
        {
            pos1 = _cadScaleService.GetPointScaledToPaper(paperId, pos1);
            pos2 = _cadScaleService.GetPointScaledToPaper(paperId, pos2);
        }
        else
        {
            pos1 = _cadScaleService.GetPointScaledFromModel(paperId, pos1);
            pos2 = _cadScaleService.GetPointScaledFromModel(paperId, pos2);
        }
        _woViewGraphicSimplified.WoGraphicsAddLine(pos1, pos2, lName, threadId, isLastPointConnected, cpInd, localCs);
    }

    public void WoGraphicsAddArc(Prisarix.Utils.Point3d.Point3d center, Prisarix.Utils.Point3d.Point3d normal, double startAngle, double endAngle,
        double radius, string lName, bool localCs, bool fill)
    {
        var paperId = _wsWoWrapper.GetPaperId();
        // The center and radius follow the same localCs choice, as a point and as a length, while
        // the normal and both angles are forwarded unconverted.
        if (localCs)
        {
            center = _cadScaleService.GetPointScaledToPaper(paperId, center);
            radius = _cadScaleService.GetSizeScaledToPaper(paperId, radius);
        }
        else
        {
            center = _cadScaleService.GetPointScaledFromModel(paperId, center);
            radius = _cadScaleService.GetSizeScaledFromModel(paperId, radius);
        }
        _woViewGraphicSimplified.WoGraphicsAddArc(center, normal, startAngle, endAngle, radius, lName, localCs, fill);
    }

    public void WoGraphicsAddHatch(IEnumerable<Prisarix.Utils.Point3d.Point3d> points, string lName, bool localCs)
    {
        var paperId = _wsWoWrapper.GetPaperId();
        // The sequence is enumerated once into an array, and localCs is fixed for the whole call,
        // so every point gets the same conversion.
        var ptArray = points.Select(p =>
                localCs
                    ? _cadScaleService.GetPointScaledToPaper(paperId, p)
                    : _cadScaleService.GetPointScaledFromModel(paperId, p))
            .ToArray();
        _woViewGraphicSimplified.WoGraphicsAddHatch(ptArray, lName, localCs);
    }

    public void WoGraphicsAddWipeout(IEnumerable<Prisarix.Utils.Point3d.Point3d> points, string lName, bool localCs)
    {
        var paperId = _wsWoWrapper.GetPaperId();
        // Same conversion as WoGraphicsAddHatch, with the result forwarded to the wipeout call
        // instead.
        var ptArray = points.Select(p =>
                localCs
                    ? _cadScaleService.GetPointScaledToPaper(paperId, p)
                    : _cadScaleService.GetPointScaledFromModel(paperId, p))
            .ToArray();
        _woViewGraphicSimplified.WoGraphicsAddWipeout(ptArray, lName, localCs);
    }
}
