using System.Collections.Generic;

namespace Prisarix.Acad.RayTracing;

/// <summary>Set of layers used to test point reachability.</summary>
public sealed class RayHitScene
{
    public RayHitScene(RayHitLayer mainHitLayer, IReadOnlyList<RayHitLayer> layers)
    {
        // The main layer is also the zone the ray starts from. Layers may be empty, which is the
        // case the planar shortcut needs.
        Guard.ThrowIf.Argument.IsNull(mainHitLayer, nameof(mainHitLayer));
        Guard.ThrowIf.Argument.IsNull(layers, nameof(layers));

        MainHitLayer = mainHitLayer;
        Layers = layers;
    }

    /// <summary>Zone from which reachability is measured and which defines the base plane.</summary>
    public RayHitLayer MainHitLayer { get; }

    /// <summary>Additional scene geometry layers.</summary>
    public IReadOnlyList<RayHitLayer> Layers { get; }
}
