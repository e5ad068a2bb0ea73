// Stand-in for Xbim, written from the callers: the entity interfaces of the IFC4 Kernel that the parts read and set.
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
    public partial interface IIfcRoot : IPersistEntity
    {
        IfcGloballyUniqueId GlobalId { get; set; }
        IIfcOwnerHistory OwnerHistory { get; set; }
        IfcLabel? Name { get; set; }
        IfcText? Description { get; set; }
    }

    public partial interface IIfcObjectDefinition : IIfcRoot, IIfcDefinitionSelect
    {
    }

    public partial interface IIfcObject : IIfcObjectDefinition
    {
        /// <summary>
        /// Xbim's IIfcObject also carries the inverse relations IsDeclaredBy, Declares, IsTypedBy
        /// and IsDefinedBy, which this stub leaves out, so code here cannot reach an object's
        /// property sets or type from the object.
        /// </summary>
        IfcLabel? ObjectType { get; set; }
    }

    public partial interface IIfcContext : IIfcObjectDefinition
    {
        IfcLabel? ObjectType { get; set; }
        IfcLabel? LongName { get; set; }
        IfcLabel? Phase { get; set; }
        IItemSet<IIfcRepresentationContext> RepresentationContexts { get; }
        IIfcUnitAssignment UnitsInContext { get; set; }
    }

    public partial interface IIfcProject : IIfcContext
    {
    }

    public partial interface IIfcProduct : IIfcObject
    {
        IIfcObjectPlacement ObjectPlacement { get; set; }
        IIfcProductRepresentation Representation { get; set; }
    }

    public partial interface IIfcGroup : IIfcObject
    {
    }

    public partial interface IIfcTypeObject : IIfcObjectDefinition
    {
        IfcIdentifier? ApplicableOccurrence { get; set; }
        IItemSet<IIfcPropertySetDefinition> HasPropertySets { get; }
    }

    public partial interface IIfcTypeProduct : IIfcTypeObject
    {
        IfcLabel? Tag { get; set; }
    }

    public partial interface IIfcPropertyDefinition : IIfcRoot, IIfcDefinitionSelect
    {
    }

    public partial interface IIfcPropertySetDefinition : IIfcPropertyDefinition, IIfcPropertySetDefinitionSelect
    {
    }

    public partial interface IIfcPropertySet : IIfcPropertySetDefinition
    {
        IItemSet<IIfcProperty> HasProperties { get; }
    }

    public partial interface IIfcRelationship : IIfcRoot
    {
    }

    public partial interface IIfcRelDecomposes : IIfcRelationship
    {
    }

    public partial interface IIfcRelAggregates : IIfcRelDecomposes
    {
        IIfcObjectDefinition RelatingObject { get; set; }
        IItemSet<IIfcObjectDefinition> RelatedObjects { get; }
    }

    public partial interface IIfcRelNests : IIfcRelDecomposes
    {
        IIfcObjectDefinition RelatingObject { get; set; }
        IItemSet<IIfcObjectDefinition> RelatedObjects { get; }
    }

    public partial interface IIfcRelDefines : IIfcRelationship
    {
    }

    public partial interface IIfcRelDefinesByProperties : IIfcRelDefines
    {
        IItemSet<IIfcObjectDefinition> RelatedObjects { get; }
        IIfcPropertySetDefinitionSelect RelatingPropertyDefinition { get; set; }
    }

    public partial interface IIfcRelDefinesByType : IIfcRelDefines
    {
        IItemSet<IIfcObject> RelatedObjects { get; }
        IIfcTypeObject RelatingType { get; set; }
    }

    public partial interface IIfcRelAssigns : IIfcRelationship
    {
        /// <summary>
        /// In Xbim, IIfcRelAssigns also has RelatedObjectsType, which this stub does not declare.
        /// </summary>
        IItemSet<IIfcObjectDefinition> RelatedObjects { get; }
    }

    public partial interface IIfcRelAssignsToGroup : IIfcRelAssigns
    {
        IIfcGroup RelatingGroup { get; set; }
    }
}
