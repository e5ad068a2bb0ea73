/*
 * Indexes the injected type mappers and variant providers by the implementation type each reports,
 * and keeps a registry of object providers per type. Each variant type of a variant provider gets
 * an adapter registered as its object provider. AddProvider can register more, and
 * GetMarkObjectProvider reads that registry. MarkObjects builds a new BuildingMark over the two
 * dictionaries for every call, sharing them rather than copying.
 */
using System;
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.CAE.BuildingModel;
using Prisarix.Utils;

namespace Prisarix.CAE.Module.BuildingModel.RoomServices;

[Component]
public sealed class BuildingMarkService : IBuildingMarkService
{
    private readonly Dictionary<Type, IBuildingMarkObjectProvider> _objectProvidersByImplType = new Dictionary<Type, IBuildingMarkObjectProvider>();
    private readonly Dictionary<Type, IBuildingMarkTypeMapper> _typeObjectMappersByImplType = new Dictionary<Type, IBuildingMarkTypeMapper>();
    private readonly Dictionary<Type, IBuildingMarkVariantProvider> _variantByImplType = new Dictionary<Type, IBuildingMarkVariantProvider>();

    public BuildingMarkService(
            IReadOnlyList<IBuildingMarkTypeMapper> markTypeMappers,
            IReadOnlyList<IBuildingMarkVariantProvider> markVariantProviders
    )
    {
        Guard.ThrowIf.Argument.IsNull(markTypeMappers);
        Guard.ThrowIf.Argument.IsNull(markVariantProviders);

        // Dictionary.Add throws ArgumentException when two mappers report the same implementation
        // type, and the same holds for the variant providers below.
        foreach (var typeMapper in markTypeMappers)
        {
            _typeObjectMappersByImplType.Add(typeMapper.GetImplementationType(), typeMapper);
        }

        foreach (var variantProvider in markVariantProviders)
        {
            _variantByImplType.Add(variantProvider.GetImplementationType(), variantProvider);

            foreach (var variantType in variantProvider.GetVariantTypes())
            {
                // A variant type already claimed by another provider throws here. AddProvider
                // later fails for any type registered in this loop.
                _objectProvidersByImplType.Add(variantType, new VariantObjectProviderAdapter(variantProvider, variantType));
            }
        }
    }

    public void AddProvider(Type type, IBuildingMarkObjectProvider objectProvider)
    {
        Guard.ThrowIf.Argument.IsNull(type);
        Guard.ThrowIf.Argument.IsNull(objectProvider);
        _objectProvidersByImplType.Add(type, objectProvider);
    }

    public IBuildingMarkObjectProvider? GetMarkObjectProvider(Type type)
    {
        Guard.ThrowIf.Argument.IsNull(type);
        // Returns null when nothing is registered for that exact type.
        _objectProvidersByImplType.TryGetValue(type, out var objectProvider);
        return objectProvider;
    }

    public void MarkObjects(IAcadNet net)
    {
        Guard.ThrowIf.Argument.IsNull(net);

        var mark = new BuildingMark(_typeObjectMappersByImplType, _variantByImplType);
        mark.MarkObjects(net);
    }
}
