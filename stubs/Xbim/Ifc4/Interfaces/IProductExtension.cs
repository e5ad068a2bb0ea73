// Stand-in for Xbim, written from the callers: the entity interfaces of the IFC4 ProductExtension that the parts read and set.
using System;
using System.Collections.Generic;
using Xbim.Common;
using Xbim.Ifc4.DateTimeResource;
using Xbim.Ifc4.Interfaces;
using Xbim.Ifc4.MeasureResource;
using Xbim.Ifc4.PresentationOrganizationResource;
using Xbim.Ifc4.UtilityResource;

namespace Xbim.Ifc4.Interfaces
{
    public partial interface IIfcRelConnects : IIfcRelationship
    {
    }

    public partial interface IIfcRelContainedInSpatialStructure : IIfcRelConnects
    {
        IItemSet<IIfcProduct> RelatedElements { get; }
        IIfcSpatialElement RelatingStructure { get; set; }
    }

    public partial interface IIfcSpatialElement : IIfcProduct
    {
        /// <summary>
        /// The Xbim interface also has the inverses ContainsElements, ServicedBySystems and
        /// ReferencesElements, which are absent in this stub.
        /// </summary>
        IfcLabel? LongName { get; set; }
    }

    public partial interface IIfcSpatialStructureElement : IIfcSpatialElement
    {
        IfcElementCompositionEnum? CompositionType { get; set; }
    }

    public partial interface IIfcSite : IIfcSpatialStructureElement
    {
    }

    public partial interface IIfcBuilding : IIfcSpatialStructureElement
    {
        IfcLengthMeasure? ElevationOfRefHeight { get; set; }
        IfcLengthMeasure? ElevationOfTerrain { get; set; }
    }

    public partial interface IIfcBuildingStorey : IIfcSpatialStructureElement
    {
        IfcLengthMeasure? Elevation { get; set; }
    }

    public partial interface IIfcSpace : IIfcSpatialStructureElement
    {
        IfcLengthMeasure? ElevationWithFlooring { get; set; }
    }

    public partial interface IIfcElement : IIfcProduct
    {
        /// <summary>
        /// Xbim's IIfcElement also exposes inverses such as HasOpenings, FillsVoids and
        /// ContainedInStructure, which this stub lacks.
        /// </summary>
        IfcIdentifier? Tag { get; set; }
    }

    public partial interface IIfcBuildingElement : IIfcElement
    {
    }

    public partial interface IIfcFeatureElement : IIfcElement
    {
    }

    public partial interface IIfcFeatureElementSubtraction : IIfcFeatureElement
    {
    }

    public partial interface IIfcOpeningElement : IIfcFeatureElementSubtraction
    {
    }

    public partial interface IIfcSystem : IIfcGroup
    {
    }

    public partial interface IIfcElementType : IIfcTypeProduct
    {
        IfcLabel? ElementType { get; set; }
    }
}
