// Stand-in for Xbim, written from the callers: the IFC4 ProductExtension entities, their attributes kept by the model.
using System;
using System.Collections.Generic;
using Xbim.Common;
using Xbim.Ifc4.DateTimeResource;
using Xbim.Ifc4.Interfaces;
using Xbim.Ifc4.MeasureResource;
using Xbim.Ifc4.PresentationOrganizationResource;
using Xbim.Ifc4.UtilityResource;

namespace Xbim.Ifc4.ProductExtension
{
    public abstract partial class IfcRelConnects : Xbim.Ifc4.Kernel.IfcRelationship, IIfcRelConnects
    {
    }

    public partial class IfcRelContainedInSpatialStructure : Xbim.Ifc4.ProductExtension.IfcRelConnects, IIfcRelContainedInSpatialStructure
    {
        public IItemSet<IIfcProduct> RelatedElements => GetList<IIfcProduct>(nameof(RelatedElements));
        public IIfcSpatialElement RelatingStructure { get => GetAttr<IIfcSpatialElement>(nameof(RelatingStructure)); set => SetAttr(nameof(RelatingStructure), value); }
    }

    public abstract partial class IfcSpatialElement : Xbim.Ifc4.Kernel.IfcProduct, IIfcSpatialElement
    {
        public IfcLabel? LongName { get => GetAttr<IfcLabel?>(nameof(LongName)); set => SetAttr(nameof(LongName), value); }
    }

    public abstract partial class IfcSpatialStructureElement : Xbim.Ifc4.ProductExtension.IfcSpatialElement, IIfcSpatialStructureElement
    {
        public IfcElementCompositionEnum? CompositionType { get => GetAttr<IfcElementCompositionEnum?>(nameof(CompositionType)); set => SetAttr(nameof(CompositionType), value); }
    }

    public partial class IfcSite : Xbim.Ifc4.ProductExtension.IfcSpatialStructureElement, IIfcSite
    {
    }

    public partial class IfcBuilding : Xbim.Ifc4.ProductExtension.IfcSpatialStructureElement, IIfcBuilding
    {
        /// <summary>
        /// Xbim's IfcBuilding also has BuildingAddress, which this stub leaves out.
        /// </summary>
        public IfcLengthMeasure? ElevationOfRefHeight { get => GetAttr<IfcLengthMeasure?>(nameof(ElevationOfRefHeight)); set => SetAttr(nameof(ElevationOfRefHeight), value); }
        public IfcLengthMeasure? ElevationOfTerrain { get => GetAttr<IfcLengthMeasure?>(nameof(ElevationOfTerrain)); set => SetAttr(nameof(ElevationOfTerrain), value); }
    }

    public partial class IfcBuildingStorey : Xbim.Ifc4.ProductExtension.IfcSpatialStructureElement, IIfcBuildingStorey
    {
        public IfcLengthMeasure? Elevation { get => GetAttr<IfcLengthMeasure?>(nameof(Elevation)); set => SetAttr(nameof(Elevation), value); }
    }

    public partial class IfcSpace : Xbim.Ifc4.ProductExtension.IfcSpatialStructureElement, IIfcSpace
    {
        /// <summary>
        /// Xbim's IfcSpace also has PredefinedType, while this stub has only ElevationWithFlooring.
        /// </summary>
        public IfcLengthMeasure? ElevationWithFlooring { get => GetAttr<IfcLengthMeasure?>(nameof(ElevationWithFlooring)); set => SetAttr(nameof(ElevationWithFlooring), value); }
    }

    public abstract partial class IfcElement : Xbim.Ifc4.Kernel.IfcProduct, IIfcElement
    {
        public IfcIdentifier? Tag { get => GetAttr<IfcIdentifier?>(nameof(Tag)); set => SetAttr(nameof(Tag), value); }
    }

    public abstract partial class IfcBuildingElement : Xbim.Ifc4.ProductExtension.IfcElement, IIfcBuildingElement
    {
    }

    public abstract partial class IfcFeatureElement : Xbim.Ifc4.ProductExtension.IfcElement, IIfcFeatureElement
    {
    }

    public abstract partial class IfcFeatureElementSubtraction : Xbim.Ifc4.ProductExtension.IfcFeatureElement, IIfcFeatureElementSubtraction
    {
    }

    public partial class IfcOpeningElement : Xbim.Ifc4.ProductExtension.IfcFeatureElementSubtraction, IIfcOpeningElement
    {
    }

    public partial class IfcSystem : Xbim.Ifc4.Kernel.IfcGroup, IIfcSystem
    {
    }

    public abstract partial class IfcElementType : Xbim.Ifc4.Kernel.IfcTypeProduct, IIfcElementType
    {
        public IfcLabel? ElementType { get => GetAttr<IfcLabel?>(nameof(ElementType)); set => SetAttr(nameof(ElementType), value); }
    }
}
