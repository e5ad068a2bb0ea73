/*
 * Bundles the services and caches that one publish run shares: the model builder, product
 * registry, diagnostics output, property and move-strategy caches, floor map and DTO converters.
 * All of these are required at construction. The export cache, parent-product cache and properties
 * export list are created per context, so two contexts never share them.
 */
using System.Collections.Generic;
using Evos.Api.Model;
using Evos.Api.Model.Serialization;
using Prisarix.CAE.Db.Evos.Caches;
using Prisarix.CAE.Db.Evos.Interface;
using Prisarix.CAE.Db.Evos.Models;
using Prisarix.CAE.Evos.Services.ProductInstancePublishers;

namespace Prisarix.CAE.Evos.Models;

public sealed class PublishContext : IPublishContext
{
    /// <summary>
    /// The resultOutput argument is exposed as Output, and every injected dependency is
    /// null-checked before any is stored.
    /// </summary>
    public PublishContext(
        IExchangeModelBuilder modelBuilder,
        IProductRegistry productRegistry,
        IPublishDiagnostics resultOutput,
        IEvosPropertyCache evosPropertyCache,
        IEvosPropertiesSettersCache propertiesSetterCache,
        IEvosMoveStrategiesCache strategiesCache,
        IEvosFloorsMap evosFloorsMap,
        IDtoConvertersProvider dtoConvertersProvider)
    {
        Guard.ThrowIf.Argument.IsNull(productRegistry);
        Guard.ThrowIf.Argument.IsNull(modelBuilder);
        Guard.ThrowIf.Argument.IsNull(resultOutput);
        Guard.ThrowIf.Argument.IsNull(evosPropertyCache);
        Guard.ThrowIf.Argument.IsNull(propertiesSetterCache);
        Guard.ThrowIf.Argument.IsNull(strategiesCache);
        Guard.ThrowIf.Argument.IsNull(evosFloorsMap);
        Guard.ThrowIf.Argument.IsNull(dtoConvertersProvider);

        ModelBuilder = modelBuilder;
        ProductRegistry = productRegistry;
        Output = resultOutput;
        EvosPropertyCache = evosPropertyCache;
        PropertiesSettersCache = propertiesSetterCache;
        MoveStrategiesCache = strategiesCache;
        EvosFloorsMap = evosFloorsMap;
        ExportCache = new ExportCache();
        ParentProductCache = new EvosParentProductCache();
        DtoConvertersProvider = dtoConvertersProvider;
    }

    #region Properties

    public IExchangeModelBuilder ModelBuilder { get; }
    public IProductRegistry ProductRegistry { get; }
    public IEvosFloorsMap EvosFloorsMap { get; }
    /// <summary>
    /// The constructor does not set this, so it is null until a caller assigns it.
    /// </summary>
    public IExchangeSystem? System { get; set; }
    public IPublishDiagnostics Output { get; }
    public IEvosPropertyCache EvosPropertyCache { get; }
    public IEvosPropertiesSettersCache PropertiesSettersCache { get; }
    public IEvosMoveStrategiesCache MoveStrategiesCache { get; }
    public IExportCache ExportCache { get; }
    /// <summary>
    /// Starts empty, and callers add property export results to it during the run.
    /// </summary>
    public ICollection<ExportObjectPropertiesResult> PropertiesExportResults { get; } = new List<ExportObjectPropertiesResult>();
    public IEvosParentProductCache ParentProductCache { get; }
    public IDtoConvertersProvider DtoConvertersProvider { get; }

    #endregion  // Properties
}
