/*
 * Sets the default layer for an ElSocket by passing the socket to the injected
 * IObjectDefaultLayerSetter with the layer key "ElSocket".
 */
using Prisarix.Acad.Objects.DefaultDataSetter;

namespace Prisarix.Electrica;

[Prisarix.Utils.Component]
internal sealed class ElSocketDefaultLayerSetter : IDefaultDataSetterT<ElSocket>, IDefaultDataSetter
{
    private readonly IObjectDefaultLayerSetter _defaultLayerSetter;
    
    public ElSocketDefaultLayerSetter(IObjectDefaultLayerSetter defaultLayerSetter)
    {
        // Rejects a null setter at construction, so SetupObject never needs its own null check.
        Guard.ThrowIf.Argument.IsNull(defaultLayerSetter, nameof(defaultLayerSetter));
        _defaultLayerSetter = defaultLayerSetter;
    }

    public void SetupObject(ElSocket objToSetup)
    {
        _defaultLayerSetter.SetDefaultLayer(objToSetup, "ElSocket");
    }
}
