/*
 * Applies placement settings to a workplace. When a kit is selected, its DbId is copied; otherwise
 * the workplace keeps its current DbId. The mounting height is always copied from the settings.
 * The workplace is then put on the layer named in the settings.
 */
using Prisarix.Utils;
using Prisarix.Acad;
using Prisarix.SCS;

namespace Prisarix.ObjectLib.SCS.WorkPlaces
{
    [Component]
    internal sealed class ScsWorkPlaceParametersSetter : IScsWorkPlaceParametersSetter
    {
        private readonly IAcadLayerService _acadLayerService;

        public ScsWorkPlaceParametersSetter(IAcadLayerService acadLayerService)
        {
            Guard.ThrowIf.Argument.IsNull(acadLayerService, nameof(acadLayerService));
            _acadLayerService = acadLayerService;
        }

        public void SetParameters(ScsWorkPlace workPlace, ScsWorkPlaceSettings workPlaceSettings)
        {
            Guard.ThrowIf.Argument.IsNull(workPlaceSettings, nameof(workPlaceSettings));
            Guard.ThrowIf.Argument.IsNull(workPlace, nameof(workPlace));

            if (workPlaceSettings.SelectedWorkPlace != null)
            {
                workPlace.DbId = workPlaceSettings.SelectedWorkPlace.DbId;
            }

            workPlace.MountingHeightMm = workPlaceSettings.Height;

            var workPlacelayerName = workPlaceSettings.LayerName;
            // An existing layer with that name on the workplace's paper is reused. Otherwise a new
            // AcadSystemLayer is built, coloured from the selected kit or CwColor.None when no kit
            // is selected.
            var acadSystemLayer = _acadLayerService.GetLayer(workPlace.AcId.paperId, workPlacelayerName) ??
                                  new AcadSystemLayer(workPlacelayerName,
                                      workPlaceSettings.SelectedWorkPlace?.LayerColor ?? CwColor.None);
            _acadLayerService.SetObjectLayer(workPlace, acadSystemLayer);
        }
    }
}
