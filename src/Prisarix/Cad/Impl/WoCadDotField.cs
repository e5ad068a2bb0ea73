/*
 * Adapts a dot field from the interop layer to the CAD-facing interface, converting its positions
 * and dimensions between model units and the field's own units at the current paper's scale.
 * Setters convert with the FromModel calls before writing, and getters read first and then convert
 * with the ToModel calls. Tooltips, colour channels, the border flag and the field mode pass
 * through unchanged.
 */
using System.Linq;
using Prisarix.Acad;

namespace Prisarix.Cad.Impl;

public sealed class WoCadDotField : Prisarix.Acad.CadWoIfaces.IWoCadDotField
{
    private readonly IWsWoWrapper _wsWoWrapper;

    private readonly ICadScaleService _cadScaleService;

    private readonly Prisarix.Acad.Interop.Interface.IWoDotField _woDotField;

    public WoCadDotField(IWsWoWrapper woWsWoWrapper, ICadScaleService cadScaleService,
        Prisarix.Acad.Interop.Interface.IWoDotField woDotField)
    {
        Guard.ThrowIf.Argument.IsNull(woWsWoWrapper, nameof(woWsWoWrapper));
        Guard.ThrowIf.Argument.IsNull(cadScaleService, nameof(cadScaleService));
        Guard.ThrowIf.Argument.IsNull(woDotField, nameof(woDotField));
        _wsWoWrapper = woWsWoWrapper;
        _cadScaleService = cadScaleService;
        _woDotField = woDotField;
    }

    public void SetDataDotField(Prisarix.Utils.Point3d.Point3d[] points, string[] tooltips, int[] rArr, int[] gArr, int[] bArr)
    {
        // Only the points are converted; the tooltips and the three colour arrays are handed on
        // unchanged, so their lengths and their pairing with the points are whatever the caller
        // supplied.
        var paperId = _wsWoWrapper.GetPaperId();
        var woPoints = points.Select(p => _cadScaleService.GetPointScaledFromModel(paperId, p)).ToArray();
        _woDotField.SetData(woPoints, tooltips, rArr, gArr, bArr);
    }

    public void GetDataDotField(
        out Prisarix.Utils.Point3d.Point3d[] points,
        out string[] tooltips,
        out int[] rArr,
        out int[] gArr,
        out int[] bArr)
    {
        // The raw points from GetData are replaced by a new array converted to model units, while
        // the other four arrays are returned exactly as GetData produced them.
        _woDotField.GetData(out points, out tooltips, out rArr, out gArr, out bArr);
        var paperId = _wsWoWrapper.GetPaperId();
        points = points.Select(p => _cadScaleService.GetPointScaledToModel(paperId, p)).ToArray();
    }

    public string GetDotTooltip(int index)
    {
        // The index is passed unchanged, and the tooltip text is returned without conversion.
        _woDotField.GetDotTooltip(index, out var tooltip);
        return tooltip;
    }

    public double DotFieldWidth
    {
        get
        {
            var paperId = _wsWoWrapper.GetPaperId();
            // The width maps to the field's dot size and is converted as a length in both
            // directions.
            var woWidth = _woDotField.GetDotSize();
            return _cadScaleService.GetSizeScaledToModel(paperId, woWidth);
        }
        set
        {
            var paperId = _wsWoWrapper.GetPaperId();
            var woWidth = _cadScaleService.GetSizeScaledFromModel(paperId, value);
            _woDotField.SetDotSize(woWidth);
        }
    }

    public double DotFieldHeight
    {
        get
        {
            var paperId = _wsWoWrapper.GetPaperId();
            // The height is converted the same way as the width.
            var woHeight = _woDotField.GetDotHeight();
            return _cadScaleService.GetSizeScaledToModel(paperId, woHeight);
        }
        set
        {
            var paperId = _wsWoWrapper.GetPaperId();
            var woHeight = _cadScaleService.GetSizeScaledFromModel(paperId, value);
            _woDotField.SetDotHeight(woHeight);
        }
    }

    public bool BorderVisibility
    {
        get => _woDotField.GetBorderVisibility();
        set => _woDotField.SetBorderVisibility(value);
    }


    public int FieldMode
    {
        get => _woDotField.GetFieldMode();
        set => _woDotField.SetFieldMode(value);
    }

    public Prisarix.Utils.Point3d.Point3d DotFieldPosition
    {
        get
        {
            // This default is overwritten by GetWoPosition through out before it is converted.
            Prisarix.Utils.Point3d.Point3d woPosition = default;
            _woDotField.GetWoPosition(out woPosition);
            var paperId = _wsWoWrapper.GetPaperId();
            return _cadScaleService.GetPointScaledToModel(paperId, woPosition);
        }
        set
        {
            var paperId = _wsWoWrapper.GetPaperId();
            // The position is converted as a point, not as a length.
            var woPosition = _cadScaleService.GetPointScaledFromModel(paperId, value);
            _woDotField.SetWoPosition(woPosition);
        }
    }
}
