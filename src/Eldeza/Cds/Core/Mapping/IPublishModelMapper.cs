/*
 * Contract to map a whole PublishModelMap through a repository write access and a property mapper.
 */
using Eldeza.ModelsRepository.Connection;

namespace Eldeza.Cds.Core.Mapping
{
    internal interface IPublishModelMapper
    {
        void Map(RepositoryWriteAccess connection, PublishModelMap publishModel, IPropertyMapper propertyMapper);
    }
}
