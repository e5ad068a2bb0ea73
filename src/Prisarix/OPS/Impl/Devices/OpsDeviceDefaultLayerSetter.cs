/*
 * Gives each OpsDevice its default layer by handing the device and its runtime type name to the
 * injected layer setter, so each concrete device class gets a layer keyed by its own class name.
 */
using Prisarix.Acad.Objects.DefaultDataSetter;
using Prisarix.Common.Guard;
using Prisarix.Utils;

namespace Prisarix.OPS.Impl.Devices;

[Component]
internal sealed class OpsDeviceDefaultLayerSetter : IDefaultDataSetterT<OpsDevice>
{
    private readonly IObjectDefaultLayerSetter _defaultLayerSetter;

    public OpsDeviceDefaultLayerSetter(IObjectDefaultLayerSetter defaultLayerSetter)
    {
        Guard.ThrowIf.Argument.IsNull(defaultLayerSetter, nameof(defaultLayerSetter));
            
        _defaultLayerSetter = defaultLayerSetter;
    }

    public void SetupObject(OpsDevice objToSetup)
    {
        _defaultLayerSetter.SetDefaultLayer(objToSetup, objToSetup.GetType().Name);
    }
}
