/*
 * Moves a sound dot field onto the layer built for its frequency. The sound-map layer source
 * derives that layer, and the layer service assigns it. The field's Frequency must be set before
 * the call, because it picks the layer.
 */
using Prisarix.Acad;
using Prisarix.Common.Guard;
using Prisarix.Utils;

namespace Prisarix.OPS.Impl.SoundField;

/// <summary>
/// Устанавливает слой для OpsSoundField
/// </summary>
[Component]
public sealed class OpsSoundDotFieldLayerSetter : IOpsSoundDotFieldLayerSetter
{
    private readonly IOpsSoundMapLayers _soundMapLayers;
    private readonly IAcadLayerService _layerService;

    /// <summary>
    /// Конструктор
    /// </summary>
    public OpsSoundDotFieldLayerSetter(IOpsSoundMapLayers soundMapLayers, IAcadLayerService layerService)
    {
        ThrowIf.Argument.IsNull(soundMapLayers, "soundMapLayers");
        ThrowIf.Argument.IsNull(layerService, "layerService");
        _soundMapLayers = soundMapLayers;
        _layerService = layerService;
    }

    /// <summary>
    /// Установить слой OPS, зависящий от частоты
    /// </summary>
    /// <param name="field"></param>
    public void SetFrequencyLayer(OpsSoundDotField field)
    {
        ThrowIf.Argument.IsNull(field, "field");

        // A null layer means no usable base sound layer is configured. In that case the field
        // stays on its current layer and no error is raised.
        var layer = _soundMapLayers.GetLayer(field.Frequency);
        if (layer == null)
        {
            return;
        }

        var isFirstLayer = field.Frequency == Enums.SoundFrequency.A1000;
        _layerService.SetObjectLayer(field, layer, isFirstLayer);
    }
}
