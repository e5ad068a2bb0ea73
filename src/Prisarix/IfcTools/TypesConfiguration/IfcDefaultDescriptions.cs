/*
 * Builds the default building-element-proxy description once per schema version, from that
 * schema's proxy type, and returns the cached instance on later calls.
 */
using System.Collections.Generic;
using Prisarix.CAE.Project.Ifc;
using Prisarix.Extensions;
using Xbim.Ifc2x3.ProductExtension;
using Xbim.Ifc4.ProductExtension;

namespace Prisarix.IfcTools.TypesConfiguration;

internal static class IfcDefaultDescriptions
{
    private static readonly Dictionary<IfcSupportVersions, IfcProductDescription> Cache = new();

    public static IfcProductDescription BuildingElementProxy(IfcSupportVersions version) =>
        Cache.GetOrAdd(version, ifcSupportVersions => new IfcProductDescription(
            IfcProductInfo.From(IfcSchemaDescriptors.For(ifcSupportVersions).BuildingElementProxyType)));
}
