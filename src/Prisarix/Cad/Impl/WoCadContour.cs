/*
 * Adapts a contour object from the interop layer to the CAD-facing contour interface, converting
 * its geometry between model units and the contour's own units. Any call that carries coordinates
 * first reads the current paper id from the workspace wrapper and then passes points through the
 * scale service. Values going in use the FromModel conversions, and values coming out use the
 * ToModel ones. The paper id is read anew on every call, so this object caches no scale. Indices,
 * names, flags, text and the circle and text sizes pass through unconverted, and most members work
 * through the object returned by ContourDataSimplified.
 */
using System.Linq;
using Prisarix.Acad;

namespace Prisarix.Cad.Impl;

public sealed class WoCadContour : Prisarix.Acad.CadWoIfaces.IWoCadContour
{
    /// <summary>
    /// Supplies the paper id that selects the scale for each conversion below.
    /// </summary>
    private readonly IWsWoWrapper _wsWoWrapper;

    private readonly ICadScaleService _cadScaleService;

    /// <summary>
    /// The wrapped contour; reads and writes go to it or to its ContourDataSimplified object.
    /// </summary>
    private readonly Prisarix.Acad.Interop.Interface.IWoContour _woContour;

    public WoCadContour(IWsWoWrapper woWsWoWrapper, ICadScaleService cadScaleService,
        Prisarix.Acad.Interop.Interface.IWoContour woContour)
    {
        // A null for any of the three dependencies is rejected here, so the members below use the
        // fields without their own null tests.
        Guard.ThrowIf.Argument.IsNull(woWsWoWrapper, nameof(woWsWoWrapper));
        Guard.ThrowIf.Argument.IsNull(cadScaleService, nameof(cadScaleService));
        Guard.ThrowIf.Argument.IsNull(woContour, nameof(woContour));
        _wsWoWrapper = woWsWoWrapper;
        _cadScaleService = cadScaleService;
        _woContour = woContour;
    }

    public void ContourAddVertex(int index, Prisarix.Utils.Point3d.Point3d pos)
    {
        // The position is converted from model units before insertion, while the index goes
        // through unchanged, so its range and meaning are those of AddVertex.
        var paperId = _wsWoWrapper.GetPaperId();
        var posScaled = _cadScaleService.GetPointScaledFromModel(paperId, pos);
        _woContour.ContourDataSimplified().AddVertex(index, posScaled);
    }

    /// <summary>
    /// Only an index is involved, so no paper id or scaling is needed.
    /// </summary>
    public void ContourRemVertex(int index) => _woContour.ContourDataSimplified().RemVertex(index);

    public void SetContourVertex(int index, Prisarix.Utils.Point3d.Point3d pos)
    {
        // Same conversion as ContourAddVertex, but the vertex at index is replaced instead of a
        // new one being inserted.
        var paperId = _wsWoWrapper.GetPaperId();
        var posScaled = _cadScaleService.GetPointScaledFromModel(paperId, pos);
        _woContour.ContourDataSimplified().SetVertex(index, posScaled);
    }

    public Prisarix.Utils.Point3d.Point3d[] ContourVertexArray
    {
        get
        {
            // The whole contour is read first and each point is converted back to model units; the
            // result is a new array in the same order, so editing it does not reach the contour
            // until it is assigned back through the setter.
            _woContour.ContourDataSimplified().GetContour(out var woPoints);
            var paperId = _wsWoWrapper.GetPaperId();
            return woPoints.Select(p => _cadScaleService.GetPointScaledToModel(paperId, p)).ToArray();
        }
        set
        {
            var paperId = _wsWoWrapper.GetPaperId();
            // All points are converted before SetContour, so the contour is replaced in one call
            // with the full converted list; a null value throws inside Select before anything is
            // written.
            var woPoints = value.Select(p => _cadScaleService.GetPointScaledFromModel(paperId, p)).ToArray();
            _woContour.ContourDataSimplified().SetContour(woPoints);
        }
    }

    public string[] ContourRectArray
    {
        get
        {
            // Only the names output is returned; the first output of GetRectArray is discarded.
            _woContour.ContourDataSimplified().GetRectArray(out _, out string[]? names);
            return names;
        }
    }

    public Prisarix.Utils.Point3d.Point3d[] ContourRectVertexArray(int index)
    {
        // The vertices of the rectangle at index are read in contour units and converted to model
        // units one by one.
        _woContour.ContourDataSimplified().GetRectVertexArray(index, out Prisarix.Utils.Point3d.Point3d[]? woPoints);
        var paperId = _wsWoWrapper.GetPaperId();
        return woPoints.Select(p => _cadScaleService.GetPointScaledToModel(paperId, p)).ToArray();
    }

    public void ContourRectData(int index, ref double w, ref double h)
    {
        var paperId = _wsWoWrapper.GetPaperId();
        // The incoming values of w and h are ignored: GetRectData overwrites both through out, and
        // each is then converted as a length rather than as a point.
        _woContour.ContourDataSimplified().GetRectData(index, out w, out h);
        w = _cadScaleService.GetSizeScaledToModel(paperId, w);
        h = _cadScaleService.GetSizeScaledToModel(paperId, h);
    }

    public Prisarix.Acad.ErrCode ContourAddRect(Prisarix.Utils.Point3d.Point3d[] points, string name)
    {
        var paperId = _wsWoWrapper.GetPaperId();
        // The points are converted before AddRect, and the ErrCode from AddRect is returned as is.
        var woPoints = points.Select(p => _cadScaleService.GetPointScaledFromModel(paperId, p)).ToArray();
        return _woContour.ContourDataSimplified().AddRect(woPoints, name);
    }

    public Prisarix.Acad.ErrCode ContourRemRect(int remIndex)
        => _woContour.ContourDataSimplified().RemRect(remIndex);

    public double Area
    {
        get
        {
            var paperId = _wsWoWrapper.GetPaperId();
            // The area is converted with GetSquareScaledToModel, the area conversion, not with the
            // length conversion used for the rectangle sizes.
            var area = _woContour.ContourDataSimplified().GetArea();
            return _cadScaleService.GetSquareScaledToModel(paperId, area);
        }
    }

    public string ContourCircleText
    {
        get
        {
            _woContour.ContourDataSimplified().GetCircleText(out var text);
            return text;
        }
        set => _woContour.ContourDataSimplified().SetCircleText(value);
    }

    public string ContourCircleTextFont
    {
        get
        {
            // The font is read from and written to the contour itself, not through
            // ContourDataSimplified like the other circle settings.
            _woContour.GetCircleTextFont(out var font);
            return font;
        }
        set => _woContour.SetCircleTextFont(value);
    }

    public double ContourCircleTextSize
    {
        // The text size is passed through without scaling, unlike the circle position.
        get => _woContour.ContourDataSimplified().GetTextSize();
        set => _woContour.ContourDataSimplified().SetTextSize(value);
    }

    public double ContourCircleSize
    {
        // The circle size is likewise passed through unscaled.
        get => _woContour.ContourDataSimplified().GetCircleSize();
        set => _woContour.ContourDataSimplified().SetCircleSize(value);
    }

    public Prisarix.Utils.Point3d.Point3d ContourCirclePosition
    {
        get
        {
            var paperId = _wsWoWrapper.GetPaperId();
            // The circle position is a point, so it is converted in both directions, unlike the
            // circle and text sizes.
            var woPos = _woContour.ContourDataSimplified().GetCirclePosition();
            return _cadScaleService.GetPointScaledToModel(paperId, woPos);
        }
        set
        {
            var paperId = _wsWoWrapper.GetPaperId();
            var woPos = _cadScaleService.GetPointScaledFromModel(paperId, value);
            _woContour.ContourDataSimplified().SetCirclePosition(woPos);
        }
    }

    public bool ContourIsCircle
    {
        get => _woContour.ContourDataSimplified().IsCircleText();
        set => _woContour.ContourDataSimplified().SetIsCircleText(value);
    }

    public bool ContourIsPlotable
    {
        get => _woContour.ContourDataSimplified().IsPlotContour();
        set => _woContour.ContourDataSimplified().SetIsPlotContour(value);
    }

    public string ContourTextLayer
    {
        get
        {
            _woContour.ContourDataSimplified().GetTextLayer(out var layer);
            return layer;
        }
        set => _woContour.ContourDataSimplified().SetTextLayer(value);
    }

    public bool ContourIsShowRectsOnPlan
    {
        get
        {
            _woContour.ContourDataSimplified().GetRectVisible(out var visible);
            return visible;
        }
        set => _woContour.ContourDataSimplified().SetRectVisible(value);
    }


    public void SetContourCircleTextStyle()
    {
        // nothing
    }

    /// <summary>
    /// Index and name are passed on unchanged.
    /// </summary>
    public void SetContourName(int index, string name)
           => _woContour.ContourDataSimplified().SetContourName(index, name);
}
