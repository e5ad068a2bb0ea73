/*
 * Holds, for export, a mapping from floor objects to EvosFloorMappingContext and a store of
 * existing floor products retrievable by EvosModelId.
 */
using Evos.Api.Model;
using Evos.Api.Model.Identifiers;
using Prisarix.CAE.Db.Evos.Models;

namespace Prisarix.CAE.Db.Evos.Interface;

public interface IEvosFloorsMap
{
    void AddMapping(object floor, EvosFloorMappingContext context);

    void AddFloorProduct(IExistingExchangeProduct floorProduct);

    IExistingExchangeProduct GetFloorProduct(EvosModelId modelId);

    EvosFloorMappingContext GetFloorMapping(object floor);

    void EnsureEmpty();
}
