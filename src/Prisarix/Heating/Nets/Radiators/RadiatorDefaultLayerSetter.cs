/*
 * Sets up a new radiator by creating one extra layer in the drawing identified by its
 * AcId.paperId, derived from the radiator's device layer: GetDirectionLayerName turns the device
 * layer name into the new name, while colour and line weight are copied unchanged.
 */
using System;
using Prisarix.Acad;
using Prisarix.Acad.Objects.DefaultDataSetter;
using Prisarix.Utils;

namespace Prisarix.Heating.Nets.Radiators
{
    /// <summary>
    /// Компонент, устанавливающий слой по умолчанию для нового радиатора.
    /// </summary>
    [Component]
    internal sealed class RadiatorDefaultLayerSetter : IDefaultDataSetterT<Radiator>
    {
        private readonly IObjectDefaultLayerSetter _defaultLayerSetter;

        public RadiatorDefaultLayerSetter(IObjectDefaultLayerSetter defaultLayerSetter)
        {
            Guard.ThrowIf.Argument.IsNull(defaultLayerSetter, nameof(defaultLayerSetter));

            _defaultLayerSetter = defaultLayerSetter;
        }

        public void SetupObject(Radiator objToSetup)
        {
            // The method group is passed, so the new name is built from the device layer name only
            // when a device layer exists.
            CreateSubEntityLayer(objToSetup, objToSetup.GetDirectionLayerName);
        }

        private void CreateSubEntityLayer(Device objToSetup, Func<string, string> layerNameCreator)
        {
            var deviceLayer = objToSetup.GetDeviceLayer();
            // A radiator with no device layer gets no extra layer, and no error is raised.
            if (deviceLayer == null)
                return;

            var subEntityLayer = new AcadSystemLayer(
                layerNameCreator(deviceLayer.LayerName),
                deviceLayer.LayerColor,
                false,
                deviceLayer.LineWeigh);
            _defaultLayerSetter.CreateLayer(objToSetup.AcId.paperId, subEntityLayer);
        }
    }
}
