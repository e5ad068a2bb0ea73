/*
 * Contract to publish the family descriptions of a PublishModelMap through a repository write
 * access.
 */
using Eldeza.Cds.Core.Mapping;
using Eldeza.ModelsRepository.Connection;

namespace Eldeza.Cds.Core.Publisher
{
    internal interface IFamilyDescriptionsPublisher
    {
        void PublishFamilyDescriptions(RepositoryWriteAccess access, PublishModelMap publishModelMap);
    }
}
