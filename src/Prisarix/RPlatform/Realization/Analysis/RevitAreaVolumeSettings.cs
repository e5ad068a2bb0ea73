/*
 * Exposes the Revit area and volume settings through the platform interface, forwarding the
 * ComputeVolumes flag straight to the wrapped Revit object so reads and writes act on it directly.
 */
using Prisarix.RBim.RPlatform.Analysis;
using Prisarix.RBim.RPlatform.General;
using RAreaVolumeSettings = Autodesk.Revit.DB.AreaVolumeSettings;
namespace Prisarix.RPlatform.Realization.Analysis
{
    public sealed class RevitAreaVolumeSettings : IAreaVolumeSettings
    {
        private readonly RAreaVolumeSettings _revitSettings;

        public RevitAreaVolumeSettings(RAreaVolumeSettings settings)
        {
            Guard.ThrowIf.Argument.IsNull(settings, nameof(settings));
            _revitSettings = settings;
        }

        public bool ComputeVolumes
        {
            get => _revitSettings.ComputeVolumes;
            set => _revitSettings.ComputeVolumes = value;
        }
    }
}
