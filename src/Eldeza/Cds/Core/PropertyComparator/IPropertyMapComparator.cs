/*
 * Contract answering whether a PropertyValuesMap or a single PropertyMap counts as equal.
 */
using Eldeza.Cds.Core.Mapping;

namespace Eldeza.Cds.Core.PropertyComparator
{
    internal interface IPropertyMapComparator
    {
        bool IsPropertyMapEqual(PropertyValuesMap propertyValuesMap);
        bool IsPropertyMapEqual(PropertyMap propertyMap);
    }
}
