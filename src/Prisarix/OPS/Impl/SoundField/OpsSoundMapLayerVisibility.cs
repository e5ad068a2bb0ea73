/*
 * Makes the layer of one sound frequency visible on a paper and hides the layer of every other
 * frequency in Enums.SoundFrequencies.All. Each layer is named through the sound-map layer source.
 */
using Prisarix.Acad;
using Prisarix.Common.Guard;
using Prisarix.Utils;

namespace Prisarix.OPS.Impl.SoundField;

/// <summary>
/// Реализация видимости слоев для шумовой карты
/// </summary>
[Component]
public sealed class OpsSoundMapLayerVisibility : IOpsSoundMapLayerVisibility
{
    private readonly IOpsSoundMapLayers _soundMapLayers;
    private readonly IAcadLayerService _layerService;

    /// <summary>
    /// Конструктор
    /// </summary>
    public OpsSoundMapLayerVisibility(IOpsSoundMapLayers soundMapLayers, IAcadLayerService layerService)
    {
        ThrowIf.Argument.IsNull(soundMapLayers, "soundMapLayers");
        ThrowIf.Argument.IsNull(layerService, "layerService");
        _soundMapLayers = soundMapLayers;
        _layerService = layerService;
    }

    /// <summary>
    /// Включить только слой частоты
    /// </summary>
    /// <param name="paperId"></param>
    /// <param name="frequency"></param>
    public void ShowOnly(int paperId, Enums.SoundFrequency frequency)
    {
        foreach (var currentFrequency in Enums.SoundFrequencies.All)
        {
            var layerName = _soundMapLayers.GetLayerName(currentFrequency);
            // With OpsSoundMapLayers a null name comes only from a missing base layer, which does
            // not depend on frequency. In that case every iteration is skipped and visibility
            // stays unchanged.
            if (layerName == null)
            {
                continue;
            }

            _layerService.SetLayerVisibility(paperId, layerName, currentFrequency == frequency);
        }
    }
}
