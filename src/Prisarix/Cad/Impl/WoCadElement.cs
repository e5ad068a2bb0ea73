/*
 * Adapts an element from the interop layer to the CAD-facing element interface. Positions, lengths
 * and extension segments are converted between model units and the element's units at the scale of
 * the paper reported by the workspace wrapper, which is read anew on every call. Angles,
 * directions, the coordinate system, the extents from GetWoExtensions and all flags pass through
 * unconverted. Most members reach the element data through ElementDataSimplified. The Ugo and
 * optic-axis settings go one level further, through GetUgoData and GetOpticAxe.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;

namespace Prisarix.Cad.Impl;

public sealed class WoCadElement : Prisarix.Acad.CadWoIfaces.IWoCadElement
{
    private readonly IWsWoWrapper _wsWoWrapper;

    private readonly ICadScaleService _cadScaleService;

    private readonly Prisarix.Acad.Interop.Interface.IWoElement _woElement;

    public WoCadElement(
        IWsWoWrapper woWsWoWrapper,
        ICadScaleService cadScaleService,
        Prisarix.Acad.Interop.Interface.IWoElement woElement)
    {
        Guard.ThrowIf.Argument.IsNull(woWsWoWrapper, nameof(woWsWoWrapper));
        Guard.ThrowIf.Argument.IsNull(cadScaleService, nameof(cadScaleService));
        Guard.ThrowIf.Argument.IsNull(woElement, nameof(woElement));
        _wsWoWrapper = woWsWoWrapper;
        _cadScaleService = cadScaleService;
        _woElement = woElement;
    }

    public void RotateElement(double angle, Prisarix.Utils.Point3d.Point3d refVec)
        => _woElement.ElementDataSimplified().RotateElement(angle, refVec);

    public Prisarix.Acad.ErrCode GetWoExtensions(out Prisarix.Utils.Point3d.Point3d min, out Prisarix.Utils.Point3d.Point3d max)
    {
        // These defaults only satisfy the out contract and are replaced by GetWoExtensions; min
        // and max come back in the element's own units, without the conversion that Center
        // applies.
        min = default;
        max = default;
        return _woElement.GetWoExtensions(out min, out max);
    }

    public Prisarix.Utils.Point3d.Point3d Center
    {
        get
        {
            var paperId = _wsWoWrapper.GetPaperId();
            // The center is a point, so it goes through the point conversions in both directions.
            var woPos = _woElement.ElementDataSimplified().GetCenter();
            return _cadScaleService.GetPointScaledToModel(paperId, woPos);
        }
        set
        {
            var paperId = _wsWoWrapper.GetPaperId();
            var woValue = _cadScaleService.GetPointScaledFromModel(paperId, value);
            _woElement.ElementDataSimplified().SetCenter(woValue);
        }
    }

    public Prisarix.Utils.Point3d.Point3d Center3D
    {
        get
        {
            // Converted the same way as Center, but read and written through GetCenter3D and
            // SetCenter3D.
            var woPos = _woElement.ElementDataSimplified().GetCenter3D();
            var paperId = _wsWoWrapper.GetPaperId();
            return _cadScaleService.GetPointScaledToModel(paperId, woPos);
        }
        set
        {
            var paperId = _wsWoWrapper.GetPaperId();
            var woValue = _cadScaleService.GetPointScaledFromModel(paperId, value);
            _woElement.ElementDataSimplified().SetCenter3D(woValue);
        }
    }

    public bool ModifierBehaivior
    {
        get => _woElement.ElementDataSimplified().GetIsModifiyer();
        set => _woElement.ElementDataSimplified().SetIsModifiyer(value);
    }

    public void SetUgoBoundBoxOn(Prisarix.Utils.Point3d.Point3d min, Prisarix.Utils.Point3d.Point3d max)
    {
        // Both corners are converted as points with the same paper id before the bounding box is
        // switched on in the Ugo data.
        var paperId = _wsWoWrapper.GetPaperId();
        var woMin = _cadScaleService.GetPointScaledFromModel(paperId, min);
        var woMax = _cadScaleService.GetPointScaledFromModel(paperId, max);
        _woElement.ElementDataSimplified().GetUgoData().SetUgoBoundBoxOn(woMin, woMax);
    }

    /// <summary>
    /// No geometry is involved here, so nothing is converted.
    /// </summary>
    public void SetUgoBoundBoxOff() => _woElement.ElementDataSimplified().GetUgoData().SetUgoBoundBoxOff();

    public bool IsStretch
    {
        get => _woElement.ElementDataSimplified().GetUgoData().GetIsStretch();
        set => _woElement.ElementDataSimplified().GetUgoData().SetIsStretch(value);
    }


    public void SetXStretch(double val)
    {
        var paperId = _wsWoWrapper.GetPaperId();
        // The stretch amount is converted as a length; SetYStretch below does the same for the Y
        // direction.
        var woVal = _cadScaleService.GetSizeScaledFromModel(paperId, val);
        _woElement.ElementDataSimplified().GetUgoData().SetXStretch(woVal);
    }

    public void SetYStretch(double val)
    {
        var paperId = _wsWoWrapper.GetPaperId();
        var woVal = _cadScaleService.GetSizeScaledFromModel(paperId, val);
        _woElement.ElementDataSimplified().GetUgoData().SetYStretch(woVal);
    }

    public Prisarix.Utils.Point3d.Point3d Rotation
    {
        // The Ugo direction is forwarded without any conversion, unlike Center.
        get => _woElement.ElementDataSimplified().GetUgoDirection();
        set => _woElement.ElementDataSimplified().SetUgoDirection(value);
    }

    public void transform(Prisarix.Utils.Point3d.Point3d axeX, Prisarix.Utils.Point3d.Point3d axeY, Prisarix.Utils.Point3d.Point3d axeZ)
        => _woElement.ElementDataSimplified().transform(axeX, axeY, axeZ);

    public bool IsOpticElementAxe
    {
        get => _woElement.ElementDataSimplified().GetOpticAxe().GetIsOpticAxe();
        set => _woElement.ElementDataSimplified().GetOpticAxe().SetIsOpticAxe(value);
    }

    /// <summary>
    /// The getter and the setter both scale each component of the axis as a size, so a read after
    /// a write returns the written value.
    /// </summary>
    public Prisarix.Utils.Point3d.Point3d OpticElementAxe
    {
        get
        {
            var woValue = _woElement.ElementDataSimplified().GetOpticAxe().GetOpticAxe();
            var paperId = _wsWoWrapper.GetPaperId();
            return new Prisarix.Utils.Point3d.Point3d(
                _cadScaleService.GetSizeScaledToModel(paperId, woValue.X),
                _cadScaleService.GetSizeScaledToModel(paperId, woValue.Y),
                _cadScaleService.GetSizeScaledToModel(paperId, woValue.Z));
        }
        set
        {
            var paperId = _wsWoWrapper.GetPaperId();
            var woX = _cadScaleService.GetSizeScaledFromModel(paperId, value.X);
            var woY = _cadScaleService.GetSizeScaledFromModel(paperId, value.Y);
            var woZ = _cadScaleService.GetSizeScaledFromModel(paperId, value.Z);
            var woVal = new Prisarix.Utils.Point3d.Point3d(woX, woY, woZ);
            _woElement.ElementDataSimplified().GetOpticAxe().SetOpticAxe(woVal);
        }
    }

    public double OpticElementAxeLength
    {
        get
        {
            var paperId = _wsWoWrapper.GetPaperId();
            // The axis length is converted as a length in both directions.
            var woValue = _woElement.ElementDataSimplified().GetOpticAxe().GetOpticAxeLength();
            return _cadScaleService.GetSizeScaledToModel(paperId, woValue);
        }
        set
        {
            var paperId = _wsWoWrapper.GetPaperId();
            var woValue = _cadScaleService.GetSizeScaledFromModel(paperId, value);
            _woElement.ElementDataSimplified().GetOpticAxe().SetOpticAxeLength(woValue);
        }
    }

    public bool IsDoubleSideOpticAxe
    {
        get => _woElement.ElementDataSimplified().GetOpticAxe().GetDoubleSideOpticAxe();
        set => _woElement.ElementDataSimplified().GetOpticAxe().SetDoubleSideOpticAxe(value);
    }

    public bool AcsoElemMode
    {
        get => _woElement.ElementDataSimplified().GetAcsoViewMode();
        set => _woElement.ElementDataSimplified().SetAcsoViewMode(value);
    }

    public bool XCutDirMode
    {
        get => _woElement.ElementDataSimplified().GetXCutDir();
        set => _woElement.ElementDataSimplified().SetXCutDir(value);
    }

    public List<Prisarix.Acad.Segment> GetElementExtensionGeometry(string threadId, int cpInd)
    {
        // Each returned segment has both endpoints converted to model units and is rebuilt as a
        // new Segment, with order and count matching GetExtensionGeometry; threadId and cpInd are
        // passed unchanged.
        _woElement.ElementDataSimplified().GetExtensionGeometry(threadId, cpInd, out var winSegs);
        var paperId = _wsWoWrapper.GetPaperId();
        return winSegs.Select(t =>
        {
            var pnt1 = _cadScaleService.GetPointScaledToModel(paperId, t.Pnt1);
            var pnt2 = _cadScaleService.GetPointScaledToModel(paperId, t.Pnt2);
            return new Prisarix.Acad.Segment(pnt1, pnt2);
        }).ToList();
    }

    public bool Show2DUgo
    {
        get => _woElement.ElementDataSimplified().GetUgoData().GetShow2DUgo();
        set => _woElement.ElementDataSimplified().GetUgoData().SetShow2DUgo(value);
    }

    public double Slope3D
    {
        // The slope is forwarded without conversion.
        get => _woElement.ElementDataSimplified().GetViewSlope();
        set => _woElement.ElementDataSimplified().SetViewSlope(value);
    }

    public void GetCoordSystem(out Prisarix.Utils.Point3d.Point3d pos, out Prisarix.Utils.Point3d.Point3d xAxis, out Prisarix.Utils.Point3d.Point3d yAxis,
        out Prisarix.Utils.Point3d.Point3d zAxis)
    {
        // These defaults are overwritten by the call; the four vectors are read through the object
        // returned by get_xformIn and are not scaled.
        pos = default;
        xAxis = default;
        yAxis = default;
        zAxis = default;
        _woElement.ElementDataSimplified().get_xformIn().GetCoordSystem(out pos, out xAxis, out yAxis, out zAxis);
    }

    public void SetCoordSystem(Prisarix.Utils.Point3d.Point3d pos, Prisarix.Utils.Point3d.Point3d xAxis, Prisarix.Utils.Point3d.Point3d yAxis,
        Prisarix.Utils.Point3d.Point3d zAxis)
        => _woElement.ElementDataSimplified().SetCoordSystem(pos, xAxis, yAxis, zAxis);
}
