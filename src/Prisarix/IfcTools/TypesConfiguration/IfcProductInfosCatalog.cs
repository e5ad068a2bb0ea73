/*
 * Gathers export type information behind one interface. The exportable types come from the
 * Prisarix types provider. Product infos and possible mappings come from the product infos
 * provider for the export version read at each property access, so switching the version in
 * settings changes what the next read returns without rebuilding the catalog. Each read calls Get
 * again, and any caching there belongs to the provider.
 */
using System;
using Prisarix.CAE.Project.Ifc;
using Prisarix.CAE.Project.Ifc.Interfaces;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.IfcTools.TypesConfiguration.Providers;
using Prisarix.Utils;
using Guard;

namespace Prisarix.IfcTools.TypesConfiguration;

[Component]
internal sealed class IfcProductInfosCatalog : IIfcProductInfosCatalog
{
    private readonly PrisarixIfcTypesProvider _prisarixIfcTypesProvider;
    private readonly IfcProductInfosProvider _productInfosProvider;
    private readonly IIfcExportVersionProvider _versionProvider;

    public IfcProductInfosCatalog(PrisarixIfcTypesProvider prisarixIfcTypesProvider,
        IfcProductInfosProvider productInfosProvider,
        IIfcExportVersionProvider versionProvider)
    {
        Guard.ThrowIf.Argument.IsNull(prisarixIfcTypesProvider, nameof(prisarixIfcTypesProvider));
        Guard.ThrowIf.Argument.IsNull(productInfosProvider, nameof(productInfosProvider));
        Guard.ThrowIf.Argument.IsNull(versionProvider, nameof(versionProvider));
        _prisarixIfcTypesProvider = prisarixIfcTypesProvider;
        _productInfosProvider = productInfosProvider;
        _versionProvider = versionProvider;
    }

    public ConstantList<Type> PrisarixExportableTypes => _prisarixIfcTypesProvider.ExportableTypes;

    public ConstantList<IfcProductInfo> ProductInfos =>
        _productInfosProvider.Get(_versionProvider.CurrentVersion).ProductInfos;

    public ConstantDictionary<Type, IfcPossibleMappingInfos> PossibleMappingInfosForProduct =>
        _productInfosProvider.Get(_versionProvider.CurrentVersion).PossibleMappingInfosForProduct;
}
