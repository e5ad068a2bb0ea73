/*
 * Supplies the layer choices for the workplace settings grid: every layer of the current drawing,
 * plus the selected layer when the drawing lacks it. Both services are resolved once per converter
 * instance.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Studio;
using Prisarix.Utils;


namespace Prisarix.ObjectLib.SCS.WorkPlaces
{
    public sealed class WpConfigLayerValuesProvider : ValueListConverter<ScsWorkPlaceSettings, string>
    {
        private readonly IAcadArxService _acadArxService;
        private readonly ICwCadLayerManager _cwCadLayerManager;

        public WpConfigLayerValuesProvider()
        {
            _acadArxService = CwPlatform.ResolveNotNull<IAcadArxService>();
            _cwCadLayerManager = CwPlatform.ResolveNotNull<ICwCadLayerManager>();
        }

        // Получение списка значений.
        protected override List<string> GetValues(ScsWorkPlaceSettings wpConfig)
        {
            var values = new List<string>();

            if (!_acadArxService.IsCadLoaded)
            {
                // With no CAD loaded, the list is empty and the selected layer is not added
                // either.
                return values;
            }

            _cwCadLayerManager.GetCurrentDwgLayerList(out var layerList);

            values.AddRange(layerList);

            var selectedLayer = wpConfig?.LayerName;
            // Keeps a layer stored in the settings selectable even when the drawing does not have
            // it. A null settings object or an empty name adds nothing.
            if (!string.IsNullOrEmpty(selectedLayer) && !values.Contains(selectedLayer))
            {
                values.Add(selectedLayer);
            }

            return values.ToList();
        }
    }
}
