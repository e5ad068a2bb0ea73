/*
 * Declares four ways to create a configuration for an id: bare, copied from another configuration,
 * from a system string, or from explicit system, database and insulation values.
 */
namespace Prisarix.Piping.Common.WaterSystems
{
    public interface IWsSystemConfigurationCreator
    {
        IWaterTubeConfiguration Create(int id, IWaterTubeConfiguration addedConfiguration);

        IWaterTubeConfiguration Create(int id);

        IWaterTubeConfiguration Create(int id, string systemPrp);

        IWaterTubeConfiguration Create(int id, int systemId, int dbId, int insulationDbId, double insulationThickness);
    }
}
