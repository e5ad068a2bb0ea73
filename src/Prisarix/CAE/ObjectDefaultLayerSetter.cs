/*
 * Resolves layer names to layer definitions through the settings service's layer settings and
 * passes them to the layer service, which assigns or creates them. The name-based methods do
 * nothing, or return null, when the name is unknown. The overload that takes a layer object
 * forwards it without any lookup.
 */
using Prisarix.Acad;
using Prisarix.Acad.Objects.DefaultDataSetter;
using Prisarix.Settings;
using Prisarix.Utils;

namespace Prisarix.CAE
{
    [Component]
    public sealed class ObjectDefaultLayerSetter : IObjectDefaultLayerSetter
    {
        private readonly ISettingsService _settingsService;
        private readonly IAcadLayerService _layerService;

        public ObjectDefaultLayerSetter(ISettingsService settingsService, IAcadLayerService layerService)
        {
            Guard.ThrowIf.Argument.IsNull(layerService, "layerService");
            Guard.ThrowIf.Argument.IsNull(settingsService, "settingsService");

            _settingsService = settingsService;
            _layerService = layerService;
        }

        /// <summary>
        /// Shared lookup for both name-based methods; a null result means the name has no
        /// configured layer.
        /// </summary>
        private AcadSystemLayer GetLayer(string defaultLayerName)
        {
            return _settingsService.LayerSettings.GetLayer(defaultLayerName);
        }

        public void SetDefaultLayer(IAcadNode obj, string layerName)
        {
            AcadSystemLayer layerObj = GetLayer(layerName);
            if (layerObj == null)
            {
                return;
            }

            _layerService.SetObjectLayer(obj, layerObj);
        }

        /// <summary>
        /// No settings lookup happens here; the given layer is created as-is on the given paper.
        /// </summary>
        public void CreateLayer(int paperId, AcadSystemLayer nodeLayer)
        {
            _layerService.CreateLayer(paperId, nodeLayer);
        }

        /// <summary>
        /// Returns the resolved layer so the caller can reuse it. For an unknown name it returns
        /// null and creates nothing.
        /// </summary>
        public AcadSystemLayer CreateLayer(int paperId, string layerName)
        {
            AcadSystemLayer layerObj = GetLayer(layerName);
            if (layerObj == null)
            {
                return null;
            }

            _layerService.CreateLayer(paperId, layerObj);
            return layerObj;
        }
    }
}
