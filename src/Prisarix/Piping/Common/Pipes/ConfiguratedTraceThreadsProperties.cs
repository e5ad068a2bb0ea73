/*
 * Keeps the water tube configuration of trace threads as an id only, and fetches the configuration
 * object from the service again on every read. Both Update overloads look up the configuration
 * that matches a system, database id and insulation. When nothing matches, they fall back to the
 * first item of WaterSystemsByType.
 */
using System.Linq;
using Prisarix.Piping.Common.Ifaces;
using Prisarix.Piping.Common.WaterSystems;

namespace Prisarix.Piping.Common.Pipes
{
    public class ConfiguratedTraceThreadsProperties : IConfiguratedTraceThreadsProperties
    {
        private IWaterSystemConfigurationService ConfigurationService { get; }

        public ConfiguratedTraceThreadsProperties(IWaterSystemConfigurationService configurationService)
        {
            ConfigurationService = configurationService;
            // The initializer has already set ConfigurationId to 0, so this looks up id 0 and
            // writes its Id back. If the service returns null for id 0, the id stays 0.
            Configuration = ConfigurationService.GetConfiguration(ConfigurationId);
        }

        public int ConfigurationId { get; set; } = 0;

        public IWaterTubeConfiguration Configuration
        {
            get => ConfigurationService.GetConfiguration(ConfigurationId);
            set
            {
                // A null value is ignored and the previous id is kept. This also happens when both
                // lookups in Update return null.
                if (value is null)
                {
                    return;
                }

                ConfigurationId = value.Id;
            }
        }

        public void Update(TbTraceThread tbTraceThread)
        {
            this.Configuration = ConfigurationService.GetConfigurationByProps(
                    tbTraceThread.SystemId,
                    tbTraceThread.DbId,
                    tbTraceThread.InsulationId,
                    tbTraceThread.InsulationThickness) ??
                         ConfigurationService.WaterSystemsByType().FirstOrDefault();
        }

        public void Update(int systemId, int dbId, int insulationId = 0, double insulationThickness = 0)
        {
            this.Configuration = ConfigurationService.GetConfigurationByProps(
                systemId,
                dbId,
                insulationId,
                insulationThickness) ?? ConfigurationService.WaterSystemsByType().FirstOrDefault();
        }
    }
}
