/*
 * Contract to map a ProductInstanceMap with a nested instance cache and a property mapper,
 * returning success.
 */
using Eldeza.Cds.Core.Publisher;

namespace Eldeza.Cds.Core.Mapping
{
    internal interface
        IProductInstanceMapper
    {
        bool TryMap(NestedInstanceCache nestedInstanceCache, ProductInstanceMap productInstanceMap,
            IPropertyMapper propertyMapper);
    }
}
