/*
 * Contract to publish the product instances of a PublishModelMap, using write access and a
 * property mapper.
 */
using Eldeza.Cds.Core.Mapping;
using Eldeza.ModelsRepository.Connection;

namespace Eldeza.Cds.Core.Publisher
{
    internal interface IProductInstancesPublisher
    {
        void PublishProductInstances(RepositoryWriteAccess access, PublishModelMap publishModelMap,
            IPropertyMapper propertyMapper);
    }
}
