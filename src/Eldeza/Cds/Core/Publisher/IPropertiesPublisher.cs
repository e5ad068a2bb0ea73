/*
 * Contract to publish the properties of a PublishModelMap, taking no repository access.
 */
using Eldeza.Cds.Core.Mapping;

namespace Eldeza.Cds.Core.Publisher
{
    internal interface IPropertiesPublisher
    {
        void PublishProperties(PublishModelMap publishModelMap);
    }
}
