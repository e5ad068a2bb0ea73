/*
 * Finds the IFC description for a building-model object. A user mapping for the type of its
 * PropertiesObject wins first. Otherwise the owner object is opened from the net, its runtime type
 * is swapped through the delegation table when listed, and that type is mapped through the
 * mapper's MapOrGetDefaultTypeDescription.
 */
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.CAE.Project.Ifc;
using Prisarix.CAE.Project.Ifc.Interfaces;
using Prisarix.Utils;
using Guard;

namespace Prisarix.IfcTools.TypesConfiguration;

[Component]
internal sealed class IfcProductDescriptionResolver : IIfcProductDescriptionResolver
{
    private readonly IIfcCwDelegationTypesProvider _delegationTypesProvider;
    private readonly IIfcUserDescriptionsMapper _mapper;

    public IfcProductDescriptionResolver(IIfcCwDelegationTypesProvider delegationTypesProvider, IIfcUserDescriptionsMapper mapper)
    {
        Guard.ThrowIf.Argument.IsNull(delegationTypesProvider, nameof(delegationTypesProvider));
        Guard.ThrowIf.Argument.IsNull(mapper, nameof(mapper));
        _delegationTypesProvider = delegationTypesProvider;
        _mapper = mapper;
    }

    public bool TryResolve(IAcadNet net, IBuildingModelObject modelObject, out IfcProductDescription productDescription)
    {
        Guard.ThrowIf.Argument.IsNull(net, nameof(net));
        Guard.ThrowIf.Argument.IsNull(modelObject, nameof(modelObject));

        if (modelObject.PropertiesObject != null &&
            _mapper.TryMap(modelObject.PropertiesObject.GetType(), out productDescription))
        {
            return true;
        }

        var foundObject = net.OpenObject(modelObject.Owner);
        if (foundObject != null)
        {
            // This returns true even when only the mapper's default description was found.
            productDescription = Resolve(GetIfcResolvingTypeForObject(foundObject));
            return true;
        }

        // False is reached only when no properties mapping applies and the owner cannot be opened.
        productDescription = null;
        return false;
    }

    public IfcProductDescription Resolve(System.Type cwType)
    {
        return _mapper.MapOrGetDefaultTypeDescription(cwType);
    }

    private System.Type GetIfcResolvingTypeForObject(IAcadObject acadObject)
    {
        var acadObjectType = acadObject.GetType();

        // The lookup uses the exact runtime type, so a subclass of a listed type is not delegated.
        return _delegationTypesProvider.CwDelegationByType.TryGetValue(acadObjectType, out var newType)
            ? newType
            : acadObjectType;
    }
}
