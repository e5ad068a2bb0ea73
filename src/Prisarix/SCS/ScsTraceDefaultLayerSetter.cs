/*
 * Puts each new ScsTrace on the default layer kept for the key "ScsTrace", the same key the height
 * setter uses to find the trace's default height.
 */
using Prisarix.Acad.Objects.DefaultDataSetter;
using Prisarix.Utils;

namespace Prisarix.SCS;

/// <summary>
/// Установка слоя по умолчанию для объекта
/// </summary>
[Component]
internal sealed class ScsTraceDefaultLayerSetter : IDefaultDataSetterT<ScsTrace>
{
    private readonly IObjectDefaultLayerSetter _defaultLayerSetter;

    public ScsTraceDefaultLayerSetter(IObjectDefaultLayerSetter defaultLayerSetter)
    {
        Guard.ThrowIf.Argument.IsNull(defaultLayerSetter, nameof(defaultLayerSetter));

        _defaultLayerSetter = defaultLayerSetter;
    }

    public void SetupObject(ScsTrace objToSetup)
    {
        _defaultLayerSetter.SetDefaultLayer(objToSetup, "ScsTrace");
    }
}
