// Stand-in for Xbim, written from the callers: the entity interfaces of the IFC4 RepresentationResource that the parts read and set.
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
    public partial interface IIfcRepresentationContext : IPersistEntity
    {
        IfcLabel? ContextIdentifier { get; set; }
        IfcLabel? ContextType { get; set; }
    }

    public partial interface IIfcGeometricRepresentationContext : IIfcRepresentationContext
    {
        IfcDimensionCount CoordinateSpaceDimension { get; set; }
        IfcReal? Precision { get; set; }
        IIfcAxis2Placement WorldCoordinateSystem { get; set; }
        IIfcDirection TrueNorth { get; set; }
    }

    public partial interface IIfcRepresentation : IPersistEntity, IfcLayeredItem
    {
        IIfcRepresentationContext ContextOfItems { get; set; }
        IfcLabel? RepresentationIdentifier { get; set; }
        IfcLabel? RepresentationType { get; set; }
        /// <summary>
        /// Xbim's IIfcRepresentation also has the inverses RepresentationMap, LayerAssignments and
        /// OfProductRepresentation, which this stub omits.
        /// </summary>
        IItemSet<IIfcRepresentationItem> Items { get; }
    }

    public partial interface IIfcShapeModel : IIfcRepresentation
    {
    }

    public partial interface IIfcShapeRepresentation : IIfcShapeModel
    {
    }

    public partial interface IIfcProductRepresentation : IPersistEntity
    {
        IfcLabel? Name { get; set; }
        IfcText? Description { get; set; }
        IItemSet<IIfcRepresentation> Representations { get; }
    }

    public partial interface IIfcProductDefinitionShape : IIfcProductRepresentation
    {
    }
}
