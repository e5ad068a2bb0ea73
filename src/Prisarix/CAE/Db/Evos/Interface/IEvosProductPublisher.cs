/*
 * Publishes an object through an IPublishContext and returns the new exchange product.
 */
using Evos.Api.Model;

namespace Prisarix.CAE.Db.Evos.Interface;

public interface IEvosProductPublisher : IEvosPublisher
{
    INewExchangeProduct Publish(object publishObject, IPublishContext context);
}
