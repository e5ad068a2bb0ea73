/*
 * Works out which drawing layer each pipe element belongs to, and creates or recolours those
 * layers. Each GetLayerFor overload follows the same path. A missing system gives an empty name. A
 * system that doesn't colour by diameter gives its own layer. Otherwise the element's DbPipe is
 * looked up and LayerNameGenerationService builds a name from the pipe, the system, the pipe id
 * and the insulation. Generated names are kept in a cache that is emptied whenever a CAD command
 * starts or ends. UpdateColorForLayer walks a net, pairs each pipe node's layer name with the
 * colour from GetColor, and passes both to the layer service.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Acad.Net;
using Prisarix.Common.Guard;
using Prisarix.Piping.Common.Ifaces;
using Prisarix.Piping.Common.Pipes;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Reflection;
using Prisarix.Utils;
using Prisarix.WS.DbObjects;

namespace Prisarix.Piping.Common.WaterSystems;

/// <summary> Сервис создания имен слоев конфигурации трубопровода. </summary>
[UsedImplicitly]
[Component]
public class WaterTubeConfigurationLayerService : IWaterTubeConfigurationLayerService
{
    private readonly IAcadLayerService _acadLayerService;
    private readonly IWaterSystemConfigurationService _configurationService;
    private readonly IWaterSystemService _waterSystemService;
    private readonly IAcadNetFactory _netFactory;

    /// <summary>
    /// Holds only names built by LayerNameGenerationService. Empty results and plain system layers
    /// return before the lookup, so they are never stored. Keys are matched with
    /// ConfigurationSettingKeyComparer, not default equality.
    /// </summary>
    private readonly Dictionary<ConfigurationSettingKey, string> _layerNameCache =
        new(ConfigurationSettingKey.ConfigurationSettingKeyComparer);

    /// <inheritdoc cref="WaterTubeConfigurationLayerService" />
    public WaterTubeConfigurationLayerService(IAcadLayerService acadLayerService,
                                              IWaterSystemConfigurationService configurationService,
                                              IWaterSystemService waterSystemService,
                                              IAcadNetFactory netFactory,
                                              ICadCommandChecker commandChecker)
    {
        ThrowIf.Argument.IsNull(commandChecker);
        ThrowIf.Argument.IsNull(waterSystemService);
        ThrowIf.Argument.IsNull(netFactory);
        ThrowIf.Argument.IsNull(configurationService);
        ThrowIf.Argument.IsNull(acadLayerService);
        _acadLayerService = acadLayerService;
        _configurationService = configurationService;
        _waterSystemService = waterSystemService;
        _netFactory = netFactory;
        // Clearing at both the start and the end of a command means a cached name lives only
        // within one command. Any change to systems or configurations made between commands is
        // therefore seen on the next lookup.
        commandChecker.StartCommandEvent += (_, _) => ClearLayerNameCache();
        commandChecker.EndCommandEvent += (_, _) => ClearLayerNameCache();
    }

    private void ClearLayerNameCache() { _layerNameCache.Clear(); }

    /// <inheritdoc cref="IWaterTubeConfigurationLayerService.GetLayerFor" />
    public string GetLayerFor(ITbTraceThread traceThread)
    {
        ThrowIf.Argument.IsNull(traceThread);
        var system = traceThread.System;
        // An element with no system gets an empty layer name rather than an exception.
        if (system == null) { return string.Empty; }
        // The per-diameter layer name is only needed when the system colours pipes by diameter.
        // Otherwise every element of the system shares the system's own layer.
        if (!system.UseColorByDiameter) { return system.Layer; }
        // The pipe comes from the element's own net by DbId. If the id isn't found, dbPipe is null
        // and is passed on as null.
        var dbPipe = traceThread.Net.DatabaseObjects.GetDataObject(typeof(DbPipe), traceThread.DbId)?.Object as DbPipe;
        var configurationSettingKey = new ConfigurationSettingKey(traceThread);
        if (_layerNameCache.TryGetValue(configurationSettingKey, out var result)) { return result; }
        result = LayerNameGenerationService.GetLayerName(dbPipe,
                                                         system,
                                                         traceThread.DbId,
                                                         traceThread.InsulationId,
                                                         traceThread.InsulationThickness);
        // Add cannot hit a duplicate key here, because TryGetValue has just missed for the same
        // key.
        _layerNameCache.Add(configurationSettingKey, result);
        return result;
    }

    /// <inheritdoc cref="IWaterTubeConfigurationLayerService.GetLayerFor" />
    public string GetLayerFor(TbVerticalPipePart verticalPipePart)
    {
        ThrowIf.Argument.IsNull(verticalPipePart);
        // Unlike the trace-thread overload, the system is found through the water system service
        // by SystemId, not read from the element.
        var system = _waterSystemService.GetSystem(verticalPipePart.SystemId);
        if (system == null) { return string.Empty; }
        if (!system.UseColorByDiameter) { return system.Layer; }
        var dbPipe = verticalPipePart.Net.DatabaseObjects.GetDataObject(typeof(DbPipe), verticalPipePart.DbId)?.Object
                   as DbPipe;
        var configurationSettingKey = new ConfigurationSettingKey(verticalPipePart);
        if (_layerNameCache.TryGetValue(configurationSettingKey, out var result)) { return result; }
        result = LayerNameGenerationService.GetLayerName(dbPipe,
                                                         system,
                                                         verticalPipePart.DbId,
                                                         verticalPipePart.InsulationId,
                                                         verticalPipePart.InsulationThickness);
        _layerNameCache.Add(configurationSettingKey, result);
        return result;
    }

    /// <inheritdoc cref="IWaterTubeConfigurationLayerService.GetLayerFor" />
    public string GetLayerFor(IWaterTubeConfiguration configuration)
    {
        ThrowIf.Argument.IsNull(configuration);
        var system = _waterSystemService.GetSystem(configuration.SystemId);
        if (system == null) { return string.Empty; }
        if (!system.UseColorByDiameter) { return system.Layer; }
        // A configuration carries no net, so a new one is created and loaded to resolve DbId into
        // a DbPipe.
        var net = _netFactory.NewNet();
        net.Load();
        var dbPipe = net.DatabaseObjects.GetDataObject(typeof(DbPipe), configuration.DbId)?.Object as DbPipe;
        var configurationSettingKey = new ConfigurationSettingKey(configuration);
        if (_layerNameCache.TryGetValue(configurationSettingKey, out var result)) { return result; }
        result = LayerNameGenerationService.GetLayerName(dbPipe,
                                                         system,
                                                         configuration.DbId,
                                                         configuration.InsulationDbId,
                                                         configuration.InsulationThickness);
        _layerNameCache.Add(configurationSettingKey, result);
        return result;
    }

    /// <inheritdoc />
    public void UpdateColorForLayer(IAcadNet net)
    {
        // Only trace threads and vertical pipe parts get a layer. Any other node type falls
        // through the switch untouched.
        foreach (var node in net.Nodes)
        {
            switch (node)
            {
                case TbTraceThread pipe:
                    var layerName = GetLayerFor(pipe);
                    var color = GetColor(pipe.SystemId, pipe.DbId, pipe.InsulationId, pipe.InsulationThickness);
                    var layer = new AcadSystemLayer(layerName, color);
                    // The layer is created or recoloured through the node's paperId, so it is set
                    // up in the drawing that holds that node.
                    _acadLayerService.CreateOrUpdateLayerColor(pipe.AcId.paperId, layer);
                    break;
                case TbVerticalPipePart verticalPart:
                    var layerNameVer = GetLayerFor(verticalPart);
                    var colorVer = GetColor(verticalPart.SystemId, verticalPart.DbId,
                                            verticalPart.InsulationId, verticalPart.InsulationThickness);
                    var layerVer = new AcadSystemLayer(layerNameVer, colorVer);
                    _acadLayerService.CreateOrUpdateLayerColor(verticalPart.AcId.paperId, layerVer);
                    break;
            }
        }
    }

    /// <summary>
    /// GetColor returns CwColor.None when the system is unknown. For a system that colours by
    /// diameter, it uses the TubeColor of the configuration matching the system, pipe and
    /// insulation, or None if there is no match. Any other system gets its LayerColor.
    /// </summary>
    private CwColor GetColor(int systemId, int dbId, int insulationDbId, double insulationThickness)
    {
        var color = CwColor.None;
        var waterSystem = _waterSystemService.GetSystem(systemId);
        if (waterSystem != null)
        {
            color = waterSystem.LayerColor;
            if (waterSystem.UseColorByDiameter)
            {
                var configuration = _configurationService.GetConfigurationByProps(systemId,
                                                                                  dbId,
                                                                                  insulationDbId,
                                                                                  insulationThickness);
                return configuration?.TubeColor ?? CwColor.None;
            }
        }

        return color;
    }
}
