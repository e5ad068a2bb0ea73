using Prisarix.Graphic.Interfaces;

namespace Prisarix.ASU.Arrangement;

/// <summary>
/// A part's 3‑D image: the record's drawing, scaled to the part's own dimensions when the graphic asks for it.
/// </summary>
public static class PartGraphic
{
    /// <summary>
    /// The part's 3‑D image, or none when there is nothing to draw.
    /// </summary>
    public static IGraphicView? Of(IDbGraphicProvider? record)
    {
        IDbGraphic? graphic = record?.Db3dView;
        IGraphicView? drawing = graphic?.GraphicView;

        if (drawing is null)
            return null;

        // Scaling needs the record's own dimensions, so the record must also be an
        // IObjectWithDimensions when AutoSelectSize is set.
        IGraphicView view = graphic!.AutoSelectSize
            ? drawing.GetScaledView3D((IObjectWithDimensions)record!)
            : drawing;

        // A view with no entities or an invalid bounding box counts as nothing to draw.
        return view.Entities.Count > 0 && !view.BoundBox.IsInvalid()
            ? view
            : null;
    }
}
