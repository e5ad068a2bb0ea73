/*
 * Registered as a component that sets up new Device objects by passing them to the general
 * default-layer setter with the devices category, so each device is placed on the layer registered
 * under that key.
 */
using Prisarix.Acad.Objects.DefaultDataSetter;
using Prisarix.CAE.Localization;
using Prisarix.Common.Guard;
using Prisarix.Platform.Platform;

namespace Prisarix.Heating.Nets;

[Prisarix.Utils.Component]
internal sealed class DeviceObjectDefaultLayerSetter : IDefaultDataSetterT<Device>
{
    readonly IObjectDefaultLayerSetter _defaultLayerSetter = null!;

    public DeviceObjectDefaultLayerSetter( IObjectDefaultLayerSetter defaultLayerSetter )
    {
        Guard.ThrowIf.Argument.IsNull( defaultLayerSetter );
        _defaultLayerSetter = defaultLayerSetter;
    }

    public void SetupObject( Device objToSetup )
    {
        _defaultLayerSetter.SetDefaultLayer( objToSetup, Layers.DevicesCategory );
    }
}
