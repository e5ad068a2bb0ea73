/*
 * Bundles what a publisher receives in its Publish call: model builder, product registry, floor
 * map, diagnostics output, the property, setter, move-strategy, export and parent-product caches,
 * DTO converters, and a collection of per-object property export results. System is its only
 * settable member.
 */
using Evos.Api.Model;
using Evos.Api.Model.Output;
using Evos.Api.Model.Serialization;
using Prisarix.CAE.Db.Evos.Caches;
using Prisarix.CAE.Db.Evos.Models;
using System.Collections.Generic;

namespace Prisarix.CAE.Db.Evos.Interface;

public interface IPublishContext
{
    IExchangeModelBuilder ModelBuilder { get; }

    IProductRegistry ProductRegistry { get; }

    IEvosPropertyCache EvosPropertyCache { get; }

    IEvosFloorsMap EvosFloorsMap { get; }

    IExchangeSystem System { get; set; }

    IPublishDiagnostics Output { get; }

    IEvosPropertiesSettersCache PropertiesSettersCache { get; }

    IEvosMoveStrategiesCache MoveStrategiesCache { get; }

    IExportCache ExportCache { get; }

    IEvosParentProductCache ParentProductCache { get; }

    IDtoConvertersProvider DtoConvertersProvider { get; }

    ICollection<ExportObjectPropertiesResult> PropertiesExportResults { get; }
}
