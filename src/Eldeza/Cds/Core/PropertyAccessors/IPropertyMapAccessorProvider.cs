/*
 * Contract returning the IPropertyMapAccessor for a given ICdsPropertyValue.
 */
using Eldeza.Api.Model.Cds;

namespace Eldeza.Cds.Core.PropertyAccessors
{
    internal interface IPropertyMapAccessorProvider
    {
        IPropertyMapAccessor GetAccessor(ICdsPropertyValue propertyValue);
    }
}
