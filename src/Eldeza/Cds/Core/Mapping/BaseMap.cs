/*
 * Base for maps built from a CDS property container. It wraps the container's key properties and
 * its ordinary properties in two separate value maps, and each subclass decides when the object
 * counts as mapped.
 */
using Eldeza.Api.Model.Cds;
using Prisarix.Common.Guard;

namespace Eldeza.Cds.Core.Mapping;

internal abstract class BaseMap<T> : IBaseMap
    where T : IPropertyContainer
{
    protected BaseMap(T propertyContainer)
    {
        Guard.ThrowIf.Argument.IsNull(propertyContainer, nameof(propertyContainer));

        KeyPropertiesMap = new PropertyValuesMap(propertyContainer.KeyProperties);

        PropertiesMap = new PropertyValuesMap(propertyContainer.Properties);
    }

    public PropertyValuesMap KeyPropertiesMap { get; }

    public PropertyValuesMap PropertiesMap { get; }

    public abstract bool IsMapped { get; }

    /// <summary>
    /// Clears both value maps, key properties first. An override that skips this base call leaves
    /// both maps with their earlier mappings.
    /// </summary>
    public virtual void ResetMap()
    {
        KeyPropertiesMap.ResetMap();
        PropertiesMap.ResetMap();
    }
}
