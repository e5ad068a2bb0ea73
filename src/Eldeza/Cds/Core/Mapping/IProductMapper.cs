/*
 * Contract to map a ProductMap through a repository write access, returning success.
 */
using Eldeza.ModelsRepository.Connection;

namespace Eldeza.Cds.Core.Mapping
{
    internal interface IProductMapper
    {
        bool TryMap(RepositoryWriteAccess readConnection, ProductMap productMap, IPropertyMapper propertyMapper);
    }
}
