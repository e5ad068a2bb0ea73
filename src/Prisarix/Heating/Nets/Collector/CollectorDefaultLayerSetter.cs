/*
 * Fills in defaults for a newly created Collector: it makes sure the layers the collector draws on
 * exist in its paper space and sets its mounting height. SetupObject first creates the layer of
 * the first feed system and of the first return system. It then creates two layers derived from
 * the collector's own device layer, named by the collector's two layer-name builders, and finally
 * copies the mounting height from the heating settings. Every layer is created through the shared
 * layer setter against the object's paperId.
 */
namespace Prisarix.Heating.Nets.Collector
{
    using Prisarix.Acad;
    using Prisarix.Acad.Objects.DefaultDataSetter;
    using Prisarix.Utils;
    using Prisarix.Piping.Common.Ifaces;
    using Prisarix.Piping.Common.Module;
    using System.Linq;

    [Component]
    internal sealed class CollectorDefaultLayerSetter : IDefaultDataSetterT<Collector>
    {
        private readonly IWaterSystemService _waterSystemService;
        private readonly IObjectDefaultLayerSetter _defaultLayerSetter;
        private readonly IHtSettingService _htSettingService;

        public CollectorDefaultLayerSetter(
            IWaterSystemService waterSystemService,
            IObjectDefaultLayerSetter defaultLayerSetter,
            IHtSettingService htSettingService)
        {
            Guard.ThrowIf.Argument.IsNull(htSettingService, nameof(htSettingService));
            Guard.ThrowIf.Argument.IsNull(waterSystemService, nameof(waterSystemService));
            Guard.ThrowIf.Argument.IsNull(defaultLayerSetter, nameof(defaultLayerSetter));

            _waterSystemService = waterSystemService;
            _defaultLayerSetter = defaultLayerSetter;
            _htSettingService = htSettingService;
        }

        public void SetupObject(Collector objToSetup)
        {
            // FirstOrDefault gives null when no system of that kind exists. CreateLayerForSystem
            // then does nothing, so setup still finishes in a drawing without feed or return
            // systems.
            CreateLayerForSystem(_waterSystemService.GetFeadSystems().FirstOrDefault(), objToSetup.AcId.paperId);
            CreateLayerForSystem(_waterSystemService.GetReturnSystems().FirstOrDefault(), objToSetup.AcId.paperId);

            // The method groups are passed as name builders. Each receives the device layer's name
            // and returns the name for the sub-entity layer.
            CreateSubEntityLayer(objToSetup, objToSetup.GetDirectionLayerName);
            CreateSubEntityLayer(objToSetup, objToSetup.GetConnectionPointLayerName);

            objToSetup.MountingHeightMm = _htSettingService.Settings.CollectorMountingHeightMm;
        }

        private void CreateLayerForSystem(IWsSystemBaseSettings system, int paperId)
        {
            // A null system and a system without a layer are handled the same way: no layer is
            // created.
            var systemLayer = system?.GetLayer();
            if (systemLayer != null)
            {
                _defaultLayerSetter.CreateLayer(paperId, systemLayer);
            }
        }

        private void CreateSubEntityLayer(Device objToSetup, System.Func<string, string> layerNameCreator)
        {
            var deviceLayer = objToSetup.GetDeviceLayer();
            if (deviceLayer == null)
            {
                return;
            }
            // The derived layer takes its color and line weight from the device layer, so only its
            // name differs.
            var directionLayer = new AcadSystemLayer(
                layerNameCreator(deviceLayer.LayerName),
                deviceLayer.LayerColor,
                false,
                deviceLayer.LineWeigh);
            _defaultLayerSetter.CreateLayer(objToSetup.AcId.paperId, directionLayer);
        }
    }
}
