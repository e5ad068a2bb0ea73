using Prisarix.Acad.Ifaces.Contours;

namespace Prisarix.Acad.RayTracing;

/// <summary>Base class for objects that affect reachability within a given height range.</summary>
public abstract class RayHitLayer
{
    /// <summary>Initializes a layer with a contour, a height, and explicit transparency.</summary>
    /// <param name="contour">CAD contour of the object or zone.</param>
    /// <param name="heightMm">Object height in millimeters.</param>
    /// <param name="isTransparent">Indicates whether the layer is transparent to the measurement ray.</param>
    /// <param name="excludesWorkSurface">Indicates whether the layer is excluded from the working surface area.</param>
    protected RayHitLayer(IAcadContour contour, double heightMm, bool isTransparent, bool excludesWorkSurface = false)
    {
        Guard.ThrowIf.Argument.IsNull(contour, nameof(contour));

        Contour = contour;
        HeightMm = heightMm;
        IsTransparent = isTransparent;
        ExcludesWorkSurface = excludesWorkSurface;
    }

    /// <summary>Contour of the object that affects reachability.</summary>
    public IAcadContour Contour { get; }

    /// <summary>Layer height.</summary>
    public double HeightMm { get; }

    /// <summary>Indicates whether the layer is transparent to reachability tests.</summary>
    public bool IsTransparent { get; }

    /// <summary>Indicates whether the working surface block area must exclude this layer.</summary>
    public bool ExcludesWorkSurface { get; }
}
