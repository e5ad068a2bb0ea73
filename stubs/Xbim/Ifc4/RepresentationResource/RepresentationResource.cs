// Stand-in for Xbim, written from the callers: the IFC4 RepresentationResource entities, their attributes kept by the model.
using System;
using System.Collections.Generic;
using Xbim.Common;
using Xbim.Ifc4.DateTimeResource;
using Xbim.Ifc4.Interfaces;
using Xbim.Ifc4.MeasureResource;
using Xbim.Ifc4.PresentationOrganizationResource;
using Xbim.Ifc4.UtilityResource;

namespace Xbim.Ifc4.RepresentationResource
{
    public abstract partial class IfcRepresentationContext : PersistEntity, IIfcRepresentationContext
    {
        public IfcLabel? ContextIdentifier { get => GetAttr<IfcLabel?>(nameof(ContextIdentifier)); set => SetAttr(nameof(ContextIdentifier), value); }
        public IfcLabel? ContextType { get => GetAttr<IfcLabel?>(nameof(ContextType)); set => SetAttr(nameof(ContextType), value); }
    }

    public partial class IfcGeometricRepresentationContext : Xbim.Ifc4.RepresentationResource.IfcRepresentationContext, IIfcGeometricRepresentationContext
    {
        public IfcDimensionCount CoordinateSpaceDimension { get => GetAttr<IfcDimensionCount>(nameof(CoordinateSpaceDimension)); set => SetAttr(nameof(CoordinateSpaceDimension), value); }
        public IfcReal? Precision { get => GetAttr<IfcReal?>(nameof(Precision)); set => SetAttr(nameof(Precision), value); }
        public IIfcAxis2Placement WorldCoordinateSystem { get => GetAttr<IIfcAxis2Placement>(nameof(WorldCoordinateSystem)); set => SetAttr(nameof(WorldCoordinateSystem), value); }
        public IIfcDirection TrueNorth { get => GetAttr<IIfcDirection>(nameof(TrueNorth)); set => SetAttr(nameof(TrueNorth), value); }
    }

    public abstract partial class IfcRepresentation : PersistEntity, IIfcRepresentation
    {
        public IIfcRepresentationContext ContextOfItems { get => GetAttr<IIfcRepresentationContext>(nameof(ContextOfItems)); set => SetAttr(nameof(ContextOfItems), value); }
        public IfcLabel? RepresentationIdentifier { get => GetAttr<IfcLabel?>(nameof(RepresentationIdentifier)); set => SetAttr(nameof(RepresentationIdentifier), value); }
        public IfcLabel? RepresentationType { get => GetAttr<IfcLabel?>(nameof(RepresentationType)); set => SetAttr(nameof(RepresentationType), value); }
        public IItemSet<IIfcRepresentationItem> Items => GetList<IIfcRepresentationItem>(nameof(Items));
    }

    public abstract partial class IfcShapeModel : Xbim.Ifc4.RepresentationResource.IfcRepresentation, IIfcShapeModel
    {
    }

    public partial class IfcShapeRepresentation : Xbim.Ifc4.RepresentationResource.IfcShapeModel, IIfcShapeRepresentation
    {
    }

    public abstract partial class IfcProductRepresentation : PersistEntity, IIfcProductRepresentation
    {
        public IfcLabel? Name { get => GetAttr<IfcLabel?>(nameof(Name)); set => SetAttr(nameof(Name), value); }
        public IfcText? Description { get => GetAttr<IfcText?>(nameof(Description)); set => SetAttr(nameof(Description), value); }
        public IItemSet<IIfcRepresentation> Representations => GetList<IIfcRepresentation>(nameof(Representations));
    }

    public partial class IfcProductDefinitionShape : Xbim.Ifc4.RepresentationResource.IfcProductRepresentation, IIfcProductDefinitionShape
    {
    }
}
