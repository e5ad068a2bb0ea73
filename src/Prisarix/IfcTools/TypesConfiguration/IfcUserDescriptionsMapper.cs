/*
 * Holds the user's mappings from a type to an IfcProductDescription, in one dictionary. Entries
 * come either as ready descriptions or from parts built through the description creator. A later
 * AddMapping for the same type replaces the earlier entry. TryMap sees only user entries, while
 * MapOrGetDefaultTypeDescription falls back to the building-element-proxy description for the
 * current export version. GetMappingDescriptions hands out the live dictionary, so later adds and
 * Clear show through it.
 */
using System;
using System.Collections.Generic;
using Prisarix.CAE.Project.Ifc;
using Prisarix.CAE.Project.Ifc.Interfaces;
using Prisarix.Utils;
using Guard;

namespace Prisarix.IfcTools.TypesConfiguration;

[Component]
internal sealed class IfcUserDescriptionsMapper : IIfcUserDescriptionsMapper
{
    private readonly IIfcProductDescriptionCreator _productDescriptionCreator;
    private readonly IIfcExportVersionProvider _versionProvider;
    private readonly Dictionary<Type, IfcProductDescription> _mapping = new();

    public IfcUserDescriptionsMapper(IIfcProductDescriptionCreator productDescriptionCreator, IIfcExportVersionProvider versionProvider)
    {
        Guard.ThrowIf.Argument.IsNull(productDescriptionCreator, nameof(productDescriptionCreator));
        Guard.ThrowIf.Argument.IsNull(versionProvider, nameof(versionProvider));
        _productDescriptionCreator = productDescriptionCreator;
        _versionProvider = versionProvider;
    }

    public IReadOnlyDictionary<Type, IfcProductDescription> GetMappingDescriptions()
    {
        return _mapping;
    }

    public IfcProductDescription MapOrGetDefaultTypeDescription(Type cwType)
    {
        Guard.ThrowIf.Argument.IsNull(cwType, nameof(cwType));

        // For example, an unmapped type under version V yields the cached proxy description for V,
        // and changing the export version changes this fallback.
        return _mapping.TryGetValue(cwType, out var replacedDescription) ? replacedDescription : IfcDefaultDescriptions.BuildingElementProxy(_versionProvider.CurrentVersion);
    }

    public bool TryMap(Type cwType, out IfcProductDescription productDescription)
    {
        Guard.ThrowIf.Argument.IsNull(cwType, nameof(cwType));

        return _mapping.TryGetValue(cwType, out productDescription);
    }

    public void AddMapping(Type cwType, IfcProductInfo productInfo, IfcProductTypeInfo productTypeInfo, string predefinedEnumValue = null)
    {
        Guard.ThrowIf.Argument.IsNull(cwType, nameof(cwType));
        Guard.ThrowIf.Argument.IsNull(productInfo, nameof(productInfo));

        // When a non-empty predefinedEnumValue is given, the creator drops productTypeInfo from
        // the stored description.
        var description = _productDescriptionCreator.Create(productInfo, productTypeInfo, predefinedEnumValue);
        _mapping[cwType] = description;
    }

    public void AddMapping(Type cwType, IfcProductDescription productDescription)
    {
        Guard.ThrowIf.Argument.IsNull(cwType, nameof(cwType));
        Guard.ThrowIf.Argument.IsNull(productDescription, nameof(productDescription));

        _mapping[cwType] = productDescription;
    }

    public void Clear()
    {
        // Afterwards every type falls back to the default proxy description, and TryMap returns
        // false for all types.
        _mapping.Clear();
    }
}
