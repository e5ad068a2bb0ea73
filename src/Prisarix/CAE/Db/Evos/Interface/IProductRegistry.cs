/*
 * Makes new exchange products, linear products with a length and profile, and product instances
 * from source objects, gets or adds existing products by EvosModelId, and maps a property
 * container back to its source object.
 */
using Evos.Api.Model;
using Evos.Api.Model.Identifiers;
using Prisarix.Common.ValueObjects.Common;

namespace Prisarix.CAE.Db.Evos.Interface;

public interface IProductRegistry
{
    INewExchangeProduct NewProduct(object sourceObject);

    IExchangeLinearProduct NewLinearProduct(object sourceObject, Length length, LinearProfile profile);

    IExistingExchangeProduct GetOrAddExistingProduct(EvosModelId productId);

    IExchangeProductInstance NewProductInstance(object sourceObject, IExchangeProduct ownerProduct, INewExchangeProduct childProduct);

    object GetSourceObject(IReadOnlyExchangePropertyContainer container);
}
