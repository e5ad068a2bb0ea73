/*
 * Declares layer lookup for trace threads, vertical pipe parts or configurations, plus a color
 * refresh for the layers of a net.
 */
using Prisarix.Acad;
using Prisarix.Piping.Common.Pipes;

namespace Prisarix.Piping.Common.WaterSystems
{
    public interface IWaterTubeConfigurationLayerService
    {
        string GetLayerFor(ITbTraceThread traceThread);

        string GetLayerFor(TbVerticalPipePart verticalPipePart);

        string GetLayerFor(IWaterTubeConfiguration configuration);

        void UpdateColorForLayer(IAcadNet net);
    }
}
