/*
 * Links one CDS property value, identified by its family facade id and its data field id, to the
 * repository property instance matched for it. PropertyMapper sets and resets the match, and
 * PropertyValuesMap keys these maps by Id.
 */
using Eldeza.Api.Model.Cds;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.ObjectsProperties;

namespace Eldeza.Cds.Core.Mapping;

internal sealed class PropertyMap
{
    private IPropertyInstance? _propertyInstance;

    public PropertyMap(ICdsPropertyValue propertyValue)
    {
        Guard.ThrowIf.Argument.IsNull(propertyValue);

        PropertyValue = propertyValue;

        // The key combines the description's family id, as a guid-based facade id, with its field
        // id, and ToString prints the two joined by a dot.
        Id = new FamilyFacadeFieldId(new FamilyFacadeId(propertyValue.Description.FamilyId.ToGuid()),
            new DataValueFieldId(propertyValue.Description.Id));
    }

    public FamilyFacadeFieldId Id { get; }

    public FamilyFacadeId FamilyFacadeId => Id.FacadeId;

    public DataValueFieldId DataValueFieldId => Id.DataFieldId;

    
    public ICdsPropertyValue PropertyValue { get; }

    public IPropertyInstance PropertyInstance
    {
        get
        {
            // Reading the property before Map, or after ResetMap, fails the null guard.
            Guard.ThrowIf.Argument.IsNull(_propertyInstance);
            return _propertyInstance;
        }
    }

    public bool IsMapped => _propertyInstance != null;

    public void Map(IPropertyInstance readOnlyPropertyInstance)
    {
        Guard.ThrowIf.Argument.IsNull(readOnlyPropertyInstance);
        _propertyInstance = readOnlyPropertyInstance;
    }

    public void ResetMap()
    {
        _propertyInstance = null;
    }

    public override string ToString()
    {
        return $"{FamilyFacadeId}.{DataValueFieldId}";
    }
}
