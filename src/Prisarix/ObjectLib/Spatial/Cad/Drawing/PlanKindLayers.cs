/*
 * Resolves the layer each plan object kind belongs on. The layer comes from layer settings keyed
 * by the type name, or by the name with a _3D suffix for bodies. When settings give no layer name,
 * it falls back to a fixed core layer with no color. Looks are turned into kinds by a visitor, so
 * BodyOf(look) reuses the type-based path.
 */
namespace Prisarix.ObjectLib.Spatial.Cad.Drawing;

using Prisarix.Acad;
using Prisarix.Common.Guard;
using Prisarix.ObjectLib.Spatial.Cad.Objects;
using Prisarix.ObjectLib.Spatial.Model;
using Prisarix.Settings;
using Prisarix.Utils;
using System;

[Component]
public sealed class PlanKindLayers : IPlanKindLayers
{
    private readonly ILayerSettings _settings;
    private readonly KindOfLook _kindOfLook;

    public PlanKindLayers(ILayerSettings settings, IPlanSignElements elements)
    {
        ThrowIf.Argument.IsNull(settings, nameof(settings));
        ThrowIf.Argument.IsNull(elements, nameof(elements));

        _settings = settings;
        _kindOfLook = new KindOfLook(elements);
    }

    /// <inheritdoc/>
    public AcadSystemLayer Notes => LayerOf("PlanSignLabel", PlanLayers.Signs);

    /// <summary>
    /// Example: a kind named PlanRoomNode gives the key PlanRoomNode_3D.
    /// </summary>
    public static string BodyKeyOf(Type kind)
    {
        ThrowIf.Argument.IsNull(kind, nameof(kind));
        return $"{kind.Name}_3D";
    }

    public AcadSystemLayer Of(Type kind)
    {
        ThrowIf.Argument.IsNull(kind, nameof(kind));

        // The fallback core layer depends on whether kind derives from PlanSignNode: sign kinds
        // fall back to PlanLayers.Devices, all others to PlanLayers.Signs.
        return LayerOf(kind.Name, IsSign(kind) ? PlanLayers.Devices : PlanLayers.Signs);
    }

    public AcadSystemLayer BodyOf(Type kind)
    {
        ThrowIf.Argument.IsNull(kind, nameof(kind));

        // Sign kinds get no separate body layer, so their body shares the layer from Of.
        return IsSign(kind) ? Of(kind) : LayerOf(BodyKeyOf(kind), PlanLayers.Bodies);
    }

    public AcadSystemLayer BodyOf(PlaceLook look)
    {
        ThrowIf.Argument.IsNull(look, nameof(look));

        return BodyOf(look.Accept(_kindOfLook));
    }

    private static bool IsSign(Type kind) => typeof(PlanSignNode).IsAssignableFrom(kind);

    private AcadSystemLayer LayerOf(string key, string ofCore)
    {
        // Settings returning null or an empty layer name both select the fallback.
        var layer = _settings.GetLayer(key);

        return string.IsNullOrEmpty(layer?.LayerName)
            ? new AcadSystemLayer(ofCore, CwColor.None)
            : layer;
    }

    private sealed class KindOfLook : IPlaceLookVisitor<Type>
    {
        private readonly IPlanSignElements _elements;

        public KindOfLook(IPlanSignElements elements)
        {
            ThrowIf.Argument.IsNull(elements, nameof(elements));
            _elements = elements;
        }

        public Type Mark(MarkLook look)
        {
            ThrowIf.Argument.IsNull(look, nameof(look));
            // A mark whose element class cannot be resolved is treated as the base sign kind.
            return _elements.ClassOf(look) ?? typeof(PlanSignNode);
        }

        public Type Base(BaseLook e) => typeof(PlanBaseNode);

        public Type Room(RoomLook e) => typeof(PlanRoomNode);
    }
}
