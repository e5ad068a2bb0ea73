/*
 * Derives per-frequency layer names and layers from a single base layer stored in layer settings
 * under the key "OpsSoundDotField". Both public methods return null when that entry is missing or
 * has an empty name. Otherwise they append an underscore and the frequency's integer value to the
 * base name.
 */
using System.Globalization;
using Prisarix.Acad;
using Prisarix.Common.Guard;
using Prisarix.Settings;
using Prisarix.Utils;

namespace Prisarix.OPS.Impl.SoundField;

/// <summary>
/// Реализация слоев для шумовой карты
/// </summary>
[Component]
public sealed class OpsSoundMapLayers : IOpsSoundMapLayers
{
    private readonly ILayerSettings _layerSettings;

    /// <summary>
    /// Конструктор
    /// </summary>
    public OpsSoundMapLayers(ILayerSettings layerSettings)
    {
        ThrowIf.Argument.IsNull(layerSettings, "layerSettings");
        _layerSettings = layerSettings;
    }

    /// <summary>
    /// Получить слой
    /// </summary>
    /// <param name="frequency"></param>
    /// <returns></returns>
    public AcadSystemLayer GetLayer(Enums.SoundFrequency frequency)
    {
        var layer = GetBaseLayer();
        if (layer == null)
        {
            return null;
        }

        // The returned layer is built from the base layer with only its name replaced by the
        // frequency-specific one.
        return new AcadSystemLayer(layer) { LayerName = BuildLayerName(layer.LayerName, frequency) };
    }

    /// <summary>
    /// Получить имя слоя
    /// </summary>
    /// <param name="frequency"></param>
    /// <returns></returns>
    public string GetLayerName(Enums.SoundFrequency frequency)
    {
        var layer = GetBaseLayer();
        if (layer == null)
        {
            return null;
        }

        return BuildLayerName(layer.LayerName, frequency);
    }

    private AcadSystemLayer GetBaseLayer()
    {
        var layer = _layerSettings.GetLayer("OpsSoundDotField");

        if (layer == null || string.IsNullOrEmpty(layer.LayerName))
        {
            return null;
        }

        return layer;
    }

    private static string BuildLayerName(string baseLayerName, Enums.SoundFrequency frequency)
    {
        // The invariant culture keeps the numeric suffix the same on every machine. For a base
        // name "Sound" and an enum value of 3 this gives "Sound_3".
        return baseLayerName + "_" + ((int)frequency).ToString(CultureInfo.InvariantCulture);
    }
}
