/*
 * Publisher whose Publish does nothing, so objects routed to it yield no instance and no error,
 * even for null arguments.
 */
using Evos.Api.Model;
using Prisarix.CAE.Db.Evos.Interface;
using Prisarix.CAE.Evos.Models;
using Prisarix.Utils.Point3d;

namespace Prisarix.CAE.Evos.Services.ProductInstancePublishers
{
    public sealed class SkipInstance : IEvosProductInstancePublisher
    {
        public void Publish(object publishObject, IExchangeProduct product, IPublishContext context)
        {
            return;
        }
    }
}
