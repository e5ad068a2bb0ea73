/*
 * Builds WsSystemConfigurationSettings objects for a given id, giving each the same injected
 * pipe-utility, water-system and database-proxy services. The overloads differ in which fields
 * they fill: none, a system chosen by name, a full set of values, or values copied from another
 * configuration.
 */
using Prisarix.CAE.Db.DatabaseProxyComponent;
using Prisarix.Common.Guard;
using Prisarix.Piping.Common.Ifaces;
using Prisarix.Reflection;
using Prisarix.Utils;
using Prisarix.WS.DbObjects;

namespace Prisarix.Piping.Common.WaterSystems;

/// <inheritdoc cref="IWsSystemConfigurationCreator" />
[Component]
public sealed class WsSystemConfigurationCreator : IWsSystemConfigurationCreator
{
    private readonly IDbPipeUtils _pipeUtils;
    private readonly IWaterSystemService _waterSystemService;
    private readonly IDatabaseProxyComponent _dbProxyComponent;

    /// <inheritdoc cref="WsSystemConfigurationCreator" />
    public WsSystemConfigurationCreator(IDbPipeUtils pipeUtils,
                                        IWaterSystemService waterSystemService,
                                        IDatabaseProxyComponent dbProxyComponent)
    {
        ThrowIf.Argument.IsNull(pipeUtils);
        ThrowIf.Argument.IsNull(waterSystemService);
        ThrowIf.Argument.IsNull(dbProxyComponent);
        _pipeUtils = pipeUtils;
        _waterSystemService = waterSystemService;
        _dbProxyComponent = dbProxyComponent;
    }

    /// <summary>
    /// Copies the system, pipe, insulation id and thickness from addedConfiguration. TubeColor is
    /// not copied, so the new object keeps its default colour. The order DbId, then InsulationDbId,
    /// then InsulationThickness matters. The thickness setter ignores its value when the chosen
    /// pipe has built-in insulation, and that depends on DbId already being set.
    /// </summary>
    public IWaterTubeConfiguration Create(int id, IWaterTubeConfiguration addedConfiguration)
    {
        ThrowIf.Argument.IsNull(addedConfiguration);
        return new WsSystemConfigurationSettings(_waterSystemService, _pipeUtils, _dbProxyComponent)
        {
            Id = id,
            SystemId = addedConfiguration.SystemId,
            DbId = addedConfiguration.DbId,
            InsulationDbId = addedConfiguration.InsulationDbId,
            InsulationThickness = addedConfiguration.InsulationThickness
        };
    }

    /// <summary>
    /// SystemId stays at the default system id set by the settings constructor.
    /// </summary>
    public IWaterTubeConfiguration Create(int id)
    {
        return new WsSystemConfigurationSettings(_waterSystemService, _pipeUtils, _dbProxyComponent) { Id = id };
    }

    /// <summary>
    /// Going through SystemPrp makes the setter resolve SystemId from the system name and raise
    /// Name and Image change notifications.
    /// </summary>
    public IWaterTubeConfiguration Create(int id, string systemPrp)
    {
        ThrowIf.Argument.IsNull(systemPrp);
        return new WsSystemConfigurationSettings(_waterSystemService, _pipeUtils, _dbProxyComponent)
        {
            Id = id,
            SystemPrp = systemPrp
        };
    }

    /// <summary>
    /// Values are assigned in the same dependent order as the copying overload, so
    /// InsulationThickness sees the final DbId and InsulationDbId.
    /// </summary>
    public IWaterTubeConfiguration Create(int id, int systemId, int dbId, int insulationDbId, double insulationThickness)
    {
        return new WsSystemConfigurationSettings(_waterSystemService, _pipeUtils, _dbProxyComponent)
        {
            Id = id,
            SystemId = systemId,
            DbId = dbId,
            InsulationDbId = insulationDbId,
            InsulationThickness = insulationThickness
        };
    }
}
