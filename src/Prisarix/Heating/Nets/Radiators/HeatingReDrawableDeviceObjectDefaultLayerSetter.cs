/*
 * Sets up the drawing layers a HeatingReDrawableDevice needs when it receives default data. It
 * puts the device on its default layer, creates the TbFixtures layer under the object's paperId,
 * and then adds a connection-point layer derived from the device's own layer. The injected
 * IObjectDefaultLayerSetter does all the layer work, and the device supplies the connection-point
 * layer name.
 */
using System;
using Prisarix.Acad.Objects.DefaultDataSetter;
using Prisarix.Acad;
using Prisarix.Utils;
using Prisarix.Guard;

namespace Prisarix.Heating.Nets.Radiators;

[Component]
internal sealed class HeatingReDrawableDeviceObjectDefaultLayerSetter : IDefaultDataSetterT<HeatingReDrawableDevice>
{
    private readonly IObjectDefaultLayerSetter _defaultLayerSetter;

    public HeatingReDrawableDeviceObjectDefaultLayerSetter(IObjectDefaultLayerSetter defaultLayerSetter)
    {
        // A null setter is rejected here, so the methods below call it without null checks.
        ThrowIf.Argument.IsNull(defaultLayerSetter);
        _defaultLayerSetter = defaultLayerSetter; 
    }

    public void SetupObject(HeatingReDrawableDevice objToSetup)
    {
        _defaultLayerSetter.SetDefaultLayer(objToSetup, LayerName.HeatingReDrawableDevice);
        _defaultLayerSetter.CreateLayer(objToSetup.AcId.paperId, LayerName.TbFixtures);

        // The device's GetConnectionPointLayerName method is passed in to turn the device layer
        // name into the connection-point layer name.
        CreateSubEntityLayer(objToSetup, objToSetup.GetConnectionPointLayerName);
    }

    private void CreateSubEntityLayer(Device objToSetup,  Func<string, string> layerNameCreator)
    {
        var deviceLayer = objToSetup.GetDeviceLayer();
        // A device without a layer gets no connection-point layer, and the method returns without
        // error.
        if (deviceLayer == null)
            return;

        // The new layer keeps the device layer's color and line weight, so only its name differs.
        var cpLayer = new AcadSystemLayer(layerNameCreator(deviceLayer.LayerName), 
            deviceLayer.LayerColor, false, deviceLayer.LineWeigh);
        _defaultLayerSetter.CreateLayer(objToSetup.AcId.paperId, cpLayer);
    }
}
