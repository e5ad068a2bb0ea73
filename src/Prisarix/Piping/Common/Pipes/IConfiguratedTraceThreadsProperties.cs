/*
 * Declares configuration-bound thread properties, updated either from a trace thread or from raw
 * ids. When updating from raw ids, insulation defaults to zero.
 */
using Prisarix.Piping.Common.WaterSystems;

namespace Prisarix.Piping.Common.Pipes
{
    public interface IConfiguratedTraceThreadsProperties
    {
        IWaterTubeConfiguration Configuration { get; set; }

        int ConfigurationId { get; set; }

        void Update(TbTraceThread tbTraceThread);

        void Update(int systemId, int dbId, int insulationId = 0, double insulationThickness = 0);
    }
}
