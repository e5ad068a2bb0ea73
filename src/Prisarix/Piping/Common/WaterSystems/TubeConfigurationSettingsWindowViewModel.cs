/*
 * Holds the model the settings window binds to, wrapping the given service in a control view
 * model.
 */
using Prisarix.Piping.Common.Ifaces;

namespace Prisarix.Piping.Common.WaterSystems
{
    public sealed class TubeConfigurationSettingsWindowViewModel
    {
        public TubeConfigurationSettingsWindowViewModel(IWaterSystemConfigurationService service)
        {
            // A null service fails here, before the control view model is built.
            Guard.ThrowIf.Argument.IsNull(service, nameof(service));
            TubeConfigurationControlViewModel = new TubeConfigurationSettingsControlViewModel(service);
        }

        public TubeConfigurationSettingsControlViewModel TubeConfigurationControlViewModel { get; }
    }
}
