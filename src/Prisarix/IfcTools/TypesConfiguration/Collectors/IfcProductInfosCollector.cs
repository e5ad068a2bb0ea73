/*
 * Gathers, for one IFC schema version, the concrete product classes and, for each, the type
 * classes and predefined enum names it can be mapped to. Collect sorts the provider's types into
 * three groups: type-product classes indexed by name, concrete type products, and concrete
 * products. BuildIfcProductInfosData then turns each product into an IfcProductInfo plus a mapping
 * entry. It uses BuildProductTypeInfos to pair the product with type classes whose name is the
 * product name plus a suffix.
 */
namespace Prisarix.IfcTools.TypesConfiguration.Collectors
{
using System;
using System.Collections.Generic;
using Prisarix.CAE.Project.Ifc;
using Prisarix.Collections.WriteProtected.Constant;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.IfcTools.TypesConfiguration.Providers;
using Prisarix.Utils;
    [Component]
    internal sealed class IfcProductInfosCollector
{
    /// <summary>
    /// This suffix is appended to a product class name to find its type class; e.g. a class named
    /// IfcWall is paired with IfcWallType.
    /// </summary>
    private const string ProductTypeNameSuffix = "Type";
    private readonly IfcTypesProvider _typesProvider;
    public IfcProductInfosCollector(IfcTypesProvider typesProvider)
    {
        Guard.ThrowIf.Argument.IsNull(typesProvider, nameof(typesProvider));
        _typesProvider = typesProvider;
    }
    public IfcProductInfosData Collect(IfcSupportVersions version)
    {
        var ifcTypes = _typesProvider.GetTypes(version);
        var typeProductsByName = new Dictionary<string, Type>();
        var concreteTypeProducts = new List<Type>();
        var productTypes = new List<Type>();
        foreach (var type in ifcTypes)
        {
            // Null entries in the provider's sequence are skipped.
            if (type is null)
            {
                continue;
            }

            var isTypeProduct = IfcXbimSchema.IsIfcTypeProduct(type);
            if (isTypeProduct)
            {
                // Type products are indexed before the abstract check, so abstract type classes
                // can still be found as a product's type class. TryAdd keeps the first class when
                // two share a simple name.
                typeProductsByName.TryAdd(type.Name, type);
            }

            // Abstract classes stop here, so they enter neither the concrete type list nor the
            // product list.
            if (type.IsAbstract)
            {
                continue;
            }

            if (isTypeProduct)
            {
                concreteTypeProducts.Add(type);
            }

            // A class that is both a type product and a product ends up in both lists.
            if (IfcXbimSchema.IsIfcProduct(type))
            {
                productTypes.Add(type);
            }
        }

        // The ordinal sort by full name makes the output order independent of the order the
        // provider returned the types.
        productTypes.Sort((a, b) => StringComparer.Ordinal.Compare(a?.FullName, b?.FullName));
        return BuildIfcProductInfosData(productTypes, typeProductsByName, concreteTypeProducts);
    }
    private IfcProductInfosData BuildIfcProductInfosData(IReadOnlyCollection<Type> productTypes,
        IReadOnlyDictionary<string, Type> typeProductsByName, IReadOnlyList<Type> concreteTypeProducts)
    {
        var mapping = ConstantDictionary.CreateBuilder<Type, IfcPossibleMappingInfos>();
        var infos = ConstantList.CreateBuilder<IfcProductInfo>(productTypes.Count);
        IfcProductInfo productInfo;
        foreach (var productType in productTypes)
        {
            if (productType is null)
            {
                continue;
            }

            // Products that IfcProductInfo can't describe are skipped, and they get no mapping
            // entry.
            if (!IfcProductInfo.TryFrom(productType, out productInfo))
            {
                continue;
            }

            // The mapping and the info list get entries together, so every product in the info
            // list has a matching mapping.
            var productTypeInfos = BuildProductTypeInfos(productType, typeProductsByName, concreteTypeProducts);
            // The product's predefined enum names are stored next to its type infos in the
            // mapping.
            var enumNames = IfcPredefinedEnumTypeHelper.GetEnumNames(productType);
            mapping.Add(productType, new IfcPossibleMappingInfos(productTypeInfos.ToConstantList(), enumNames.ToConstantList()));
            infos.Add(productInfo);
        }

        return new IfcProductInfosData(infos.MoveToConstant(), mapping.MoveToConstant());
    }
    private static IEnumerable<IfcProductTypeInfo> BuildProductTypeInfos(Type productClass,
        IReadOnlyDictionary<string, Type> typeProductsByName, IReadOnlyList<Type> concreteTypeProducts)
    {
        var typeClassName = productClass.Name + ProductTypeNameSuffix;
        // A product without a type class of the matching name gets an empty type list.
        if (!typeProductsByName.TryGetValue(typeClassName, out var typeClass))
        {
            return Array.Empty<IfcProductTypeInfo>();
        }

        var productTypeInfos = new List<IfcProductTypeInfo>();
        // An abstract type class is listed first. A concrete type class is not added here and
        // appears through the loop below instead.
        if (typeClass.IsAbstract && IfcProductTypeInfo.TryFrom(typeClass, out var abstractTypeInfo))
        {
            productTypeInfos.Add(abstractTypeInfo);
        }

        foreach (var concreteType in concreteTypeProducts)
        {
            // IsAssignableFrom matches the type class itself and every concrete subclass of it, in
            // the order of concreteTypeProducts.
            if (typeClass.IsAssignableFrom(concreteType) && IfcProductTypeInfo.TryFrom(concreteType, out var concreteTypeInfo))
            {
                productTypeInfos.Add(concreteTypeInfo);
            }
        }

        return productTypeInfos;
    }
}
}
