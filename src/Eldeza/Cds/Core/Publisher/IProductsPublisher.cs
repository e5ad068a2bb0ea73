/*
 * Contract to publish the products of a PublishModelMap, using write access and a property mapper.
 */
using Eldeza.Cds.Core.Mapping;
using Eldeza.ModelsRepository.Connection;

namespace Eldeza.Cds.Core.Publisher
{
    internal interface IProductsPublisher
    {
        void PublishProducts(RepositoryWriteAccess access, PublishModelMap publishModelMap,
            IPropertyMapper propertyMapper);
    }
}
