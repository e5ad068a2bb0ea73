using Prisarix.Acad.Ifaces.Contours;
using Prisarix.Utils;

namespace Prisarix.Acad.RayTracing;

/// <summary>
/// Слой контура для быстрой трассировки с CCTV-прозрачностью.
/// </summary>
public sealed class CctvRayHitLayer : RayHitLayer
{
    public CctvRayHitLayer(IAcadContour contour, double heightMm)
        : base(contour, heightMm, IsContourTransparent(contour), excludesWorkSurface: false)
    {
    }

    private static bool IsContourTransparent(IAcadContour contour) =>
        (contour as ICctvTransparentContour)?.IsCctvTransparent ?? false;
}

/// <summary>
/// Слой контура для быстрой трассировки с светотехнической прозрачностью и вычитанием рабочей поверхности.
/// </summary>
public sealed class ElLightRayHitLayer : RayHitLayer
{
    /// <summary>
    /// The main layer is never transparent and never excludes the work surface.
    /// </summary>
    public ElLightRayHitLayer(IAcadContour contour, double heightMm, bool isMainLayer = false, bool isSolid = false)
        : base(contour, heightMm, IsContourTransparent(contour, isMainLayer),
            ShouldExcludeWorkSurface(contour, isMainLayer, isSolid))
    {
        Guard.ThrowIf.Argument.IsNull(contour);
    }

    /// <summary>
    /// A layer told by the edges its rays test: the calculation area tests its edges from inside only
    /// (it is the main layer), an obstacle from outside; an obstacle attached to a solid is a solid layer.
    /// </summary>
    public ElLightRayHitLayer(IAcadContour contour, double heightMm, bool checkInsideEdges, bool checkOutsideEdges = true,
        bool attachToSolid = false)
        : this(contour, heightMm, isMainLayer: checkInsideEdges && !checkOutsideEdges, isSolid: attachToSolid)
    {
    }

    private static bool IsContourTransparent(IAcadContour contour, bool isMainLayer) =>
        !isMainLayer && ((contour as ILightTransparentContour)?.IsLightTransparent ?? false);

    /// <summary>
    /// Only a solid, non-main, non-transparent layer excludes the work surface.
    /// </summary>
    private static bool ShouldExcludeWorkSurface(IAcadContour contour, bool isMainLayer, bool isSolid) =>
        isSolid && !isMainLayer && !IsContourTransparent(contour, isMainLayer);
}
