// Stand-in for Xbim, written from the callers: the IFC2x3 classes the parts name, with the IFC4 interfaces and attributes.
using System.Collections.Generic;
using Xbim.Ifc4.Interfaces;
using Xbim.Ifc4.MeasureResource;

namespace Xbim.Ifc2x3
{
    /// <summary>
    /// STEP attribute order of the IFC2x3 classes; for these entities it is the same as in IFC4.
    /// </summary>
    internal static class Ifc2x3Schema
    {
        internal static readonly Dictionary<System.Type, string[]> Attributes = new Dictionary<System.Type, string[]>
        {
            [typeof(Kernel.IfcProject)] = Xbim.Ifc4.Ifc4Schema.Attributes[typeof(Xbim.Ifc4.Kernel.IfcProject)],
            [typeof(Kernel.IfcRelAggregates)] = Xbim.Ifc4.Ifc4Schema.Attributes[typeof(Xbim.Ifc4.Kernel.IfcRelAggregates)],
            [typeof(ProductExtension.IfcBuilding)] = Xbim.Ifc4.Ifc4Schema.Attributes[typeof(Xbim.Ifc4.ProductExtension.IfcBuilding)],
            [typeof(ProductExtension.IfcSite)] = Xbim.Ifc4.Ifc4Schema.Attributes[typeof(Xbim.Ifc4.ProductExtension.IfcSite)],
            [typeof(ProductExtension.IfcBuildingElementProxy)] = Xbim.Ifc4.Ifc4Schema.Attributes[typeof(Xbim.Ifc4.SharedBldgElements.IfcBuildingElementProxy)],
            [typeof(SharedBldgServiceElements.IfcFlowSegment)] = Xbim.Ifc4.Ifc4Schema.Attributes[typeof(Xbim.Ifc4.SharedBldgServiceElements.IfcFlowSegment)],
        };
    }
}

namespace Xbim.Ifc2x3.Kernel
{
    /// <summary>The IFC2x3 project; it behaves as the IFC4 one and takes IFC2x3 buildings and sites.</summary>
    public class IfcProject : Xbim.Ifc4.Kernel.IfcProject
    {
        public void AddBuilding(ProductExtension.IfcBuilding building) => AddDecomposingObject(building);

        public void AddSite(ProductExtension.IfcSite site) => AddDecomposingObject(site);
    }

    /// <summary>The IFC2x3 aggregation; it behaves as the IFC4 one.</summary>
    public class IfcRelAggregates : Xbim.Ifc4.Kernel.IfcRelAggregates
    {
    }
}

namespace Xbim.Ifc2x3.ProductExtension
{
    /// <summary>
    /// The IFC2x3 spatial structure element, a class apart from the IFC4 one, as the parts tell the
    /// two apart by class.
    /// </summary>
    public abstract class IfcSpatialStructureElement : Xbim.Ifc4.Kernel.IfcProduct, IIfcSpatialStructureElement
    {
        public IfcLabel? LongName { get => GetAttr<IfcLabel?>(nameof(LongName)); set => SetAttr(nameof(LongName), value); }

        public IfcElementCompositionEnum? CompositionType { get => GetAttr<IfcElementCompositionEnum?>(nameof(CompositionType)); set => SetAttr(nameof(CompositionType), value); }
    }

    /// <summary>The IFC2x3 building.</summary>
    public class IfcBuilding : IfcSpatialStructureElement, IIfcBuilding
    {
        public IfcLengthMeasure? ElevationOfRefHeight { get => GetAttr<IfcLengthMeasure?>(nameof(ElevationOfRefHeight)); set => SetAttr(nameof(ElevationOfRefHeight), value); }

        public IfcLengthMeasure? ElevationOfTerrain { get => GetAttr<IfcLengthMeasure?>(nameof(ElevationOfTerrain)); set => SetAttr(nameof(ElevationOfTerrain), value); }
    }

    /// <summary>The IFC2x3 site.</summary>
    public class IfcSite : IfcSpatialStructureElement, IIfcSite
    {
    }

    /// <summary>The IFC2x3 building element proxy, which IFC2x3 keeps in the product extension.</summary>
    public class IfcBuildingElementProxy : Xbim.Ifc4.SharedBldgElements.IfcBuildingElementProxy
    {
    }
}

namespace Xbim.Ifc2x3.SharedBldgServiceElements
{
    /// <summary>The IFC2x3 flow segment; it behaves as the IFC4 one.</summary>
    public class IfcFlowSegment : Xbim.Ifc4.SharedBldgServiceElements.IfcFlowSegment
    {
    }
}
