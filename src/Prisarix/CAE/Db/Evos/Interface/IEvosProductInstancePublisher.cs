/*
 * Publishes an object against a given exchange product through an IPublishContext.
 */
using Evos.Api.Model;

namespace Prisarix.CAE.Db.Evos.Interface;

public interface IEvosProductInstancePublisher : IEvosPublisher
{
    void Publish(object publishObject, IExchangeProduct product, IPublishContext context);
}
