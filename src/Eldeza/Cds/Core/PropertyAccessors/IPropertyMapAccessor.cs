/*
 * Contract that reports a property's type and moves values into and out of a PropertyMap.
 */
using System;
using Eldeza.Cds.Core.Mapping;

namespace Eldeza.Cds.Core.PropertyAccessors
{
    internal interface IPropertyMapAccessor
    {
        Type GetPropertyType();

        void SetValue(PropertyMap propertyMap);
        object GetValue(PropertyMap propertyMap);
    }
}
