/*
 * Holds, per supported IFC version, the matching Xbim schema version, that schema's building
 * element proxy and flow segment classes, and a mapping file name. For looks up a descriptor by
 * version, and IfcProductBuilder uses it to pick the flow segment class for the model's version.
 */
using System;
using System.Collections.Generic;
using Prisarix.CAE.Project.Ifc;
using Xbim.Common.Step21;
using IfcBuildingElementProxy2x3 = Xbim.Ifc2x3.ProductExtension.IfcBuildingElementProxy;
using IfcBuildingElementProxy4 = Xbim.Ifc4.SharedBldgElements.IfcBuildingElementProxy;
using IfcFlowSegment2x3 = Xbim.Ifc2x3.SharedBldgServiceElements.IfcFlowSegment;
using IfcFlowSegment4 = Xbim.Ifc4.SharedBldgServiceElements.IfcFlowSegment;

namespace Prisarix.IfcTools;

internal sealed record IfcSchemaDescriptor(
    IfcSupportVersions Version,
    XbimSchemaVersion SchemaVersion,
    Type BuildingElementProxyType,
    Type FlowSegmentType,
    string MappingFileName);

internal static class IfcSchemaDescriptors
{
    private static readonly IReadOnlyDictionary<IfcSupportVersions, IfcSchemaDescriptor> Descriptors =
        new Dictionary<IfcSupportVersions, IfcSchemaDescriptor>
        {
            [IfcSupportVersions.Ifc4] = new(
                IfcSupportVersions.Ifc4,
                XbimSchemaVersion.Ifc4,
                typeof(IfcBuildingElementProxy4),
                typeof(IfcFlowSegment4),
                "TypesSettings.Ifc4.xml"),
            [IfcSupportVersions.Ifc2X3] = new(
                IfcSupportVersions.Ifc2X3,
                XbimSchemaVersion.Ifc2X3,
                typeof(IfcBuildingElementProxy2x3),
                typeof(IfcFlowSegment2x3),
                "TypesSettings.Ifc2x3.xml")
        };

    public static IfcSchemaDescriptor For(IfcSupportVersions version)
    {
        // Only Ifc4 and Ifc2X3 have entries, and any other value raises
        // ArgumentOutOfRangeException. For example, For(IfcSupportVersions.Ifc2X3).FlowSegmentType
        // is the Ifc2x3 IfcFlowSegment.
        if (!Descriptors.TryGetValue(version, out var descriptor))
            throw new ArgumentOutOfRangeException(nameof(version), version, null);

        return descriptor;
    }
}
