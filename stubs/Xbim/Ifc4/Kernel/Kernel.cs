// Stand-in for Xbim, written from the callers: the IFC4 Kernel entities, their attributes kept by the model.
using System;
using System.Collections.Generic;
using Xbim.Common;
using Xbim.Ifc4.DateTimeResource;
using Xbim.Ifc4.Interfaces;
using Xbim.Ifc4.MeasureResource;
using Xbim.Ifc4.PresentationOrganizationResource;
using Xbim.Ifc4.UtilityResource;

namespace Xbim.Ifc4.Kernel
{
    public abstract partial class IfcRoot : PersistEntity, IIfcRoot
    {
        public IfcGloballyUniqueId GlobalId { get => GetAttr<IfcGloballyUniqueId>(nameof(GlobalId)); set => SetAttr(nameof(GlobalId), value); }
        public IIfcOwnerHistory OwnerHistory { get => GetAttr<IIfcOwnerHistory>(nameof(OwnerHistory)); set => SetAttr(nameof(OwnerHistory), value); }
        public IfcLabel? Name { get => GetAttr<IfcLabel?>(nameof(Name)); set => SetAttr(nameof(Name), value); }
        public IfcText? Description { get => GetAttr<IfcText?>(nameof(Description)); set => SetAttr(nameof(Description), value); }
    }

    public abstract partial class IfcObjectDefinition : Xbim.Ifc4.Kernel.IfcRoot, IIfcObjectDefinition
    {
    }

    public abstract partial class IfcObject : Xbim.Ifc4.Kernel.IfcObjectDefinition, IIfcObject
    {
        public IfcLabel? ObjectType { get => GetAttr<IfcLabel?>(nameof(ObjectType)); set => SetAttr(nameof(ObjectType), value); }
    }

    public abstract partial class IfcContext : Xbim.Ifc4.Kernel.IfcObjectDefinition, IIfcContext
    {
        public IfcLabel? ObjectType { get => GetAttr<IfcLabel?>(nameof(ObjectType)); set => SetAttr(nameof(ObjectType), value); }
        public IfcLabel? LongName { get => GetAttr<IfcLabel?>(nameof(LongName)); set => SetAttr(nameof(LongName), value); }
        public IfcLabel? Phase { get => GetAttr<IfcLabel?>(nameof(Phase)); set => SetAttr(nameof(Phase), value); }
        public IItemSet<IIfcRepresentationContext> RepresentationContexts => GetList<IIfcRepresentationContext>(nameof(RepresentationContexts));
        public IIfcUnitAssignment UnitsInContext { get => GetAttr<IIfcUnitAssignment>(nameof(UnitsInContext)); set => SetAttr(nameof(UnitsInContext), value); }
    }

    public partial class IfcProject : Xbim.Ifc4.Kernel.IfcContext, IIfcProject
    {
    }

    public abstract partial class IfcProduct : Xbim.Ifc4.Kernel.IfcObject, IIfcProduct
    {
        public IIfcObjectPlacement ObjectPlacement { get => GetAttr<IIfcObjectPlacement>(nameof(ObjectPlacement)); set => SetAttr(nameof(ObjectPlacement), value); }
        public IIfcProductRepresentation Representation { get => GetAttr<IIfcProductRepresentation>(nameof(Representation)); set => SetAttr(nameof(Representation), value); }
    }

    public partial class IfcGroup : Xbim.Ifc4.Kernel.IfcObject, IIfcGroup
    {
    }

    public abstract partial class IfcTypeObject : Xbim.Ifc4.Kernel.IfcObjectDefinition, IIfcTypeObject
    {
        /// <summary>
        /// This stub declares IfcTypeObject abstract, unlike Xbim, where IfcTypeObject is a
        /// concrete class, as in the IFC4 schema, and instances of it can be created directly.
        /// </summary>
        public IfcIdentifier? ApplicableOccurrence { get => GetAttr<IfcIdentifier?>(nameof(ApplicableOccurrence)); set => SetAttr(nameof(ApplicableOccurrence), value); }
        public IItemSet<IIfcPropertySetDefinition> HasPropertySets => GetList<IIfcPropertySetDefinition>(nameof(HasPropertySets));
    }

    public abstract partial class IfcTypeProduct : Xbim.Ifc4.Kernel.IfcTypeObject, IIfcTypeProduct
    {
        /// <summary>
        /// IfcTypeProduct is abstract in this stub, unlike Xbim, where it is a concrete class that
        /// can be created on its own.
        /// </summary>
        public IfcLabel? Tag { get => GetAttr<IfcLabel?>(nameof(Tag)); set => SetAttr(nameof(Tag), value); }
    }

    public abstract partial class IfcPropertyDefinition : Xbim.Ifc4.Kernel.IfcRoot, IIfcPropertyDefinition
    {
    }

    public abstract partial class IfcPropertySetDefinition : Xbim.Ifc4.Kernel.IfcPropertyDefinition, IIfcPropertySetDefinition
    {
    }

    public partial class IfcPropertySet : Xbim.Ifc4.Kernel.IfcPropertySetDefinition, IIfcPropertySet
    {
        public IItemSet<IIfcProperty> HasProperties => GetList<IIfcProperty>(nameof(HasProperties));
    }

    public abstract partial class IfcRelationship : Xbim.Ifc4.Kernel.IfcRoot, IIfcRelationship
    {
    }

    public abstract partial class IfcRelDecomposes : Xbim.Ifc4.Kernel.IfcRelationship, IIfcRelDecomposes
    {
    }

    public partial class IfcRelAggregates : Xbim.Ifc4.Kernel.IfcRelDecomposes, IIfcRelAggregates
    {
        public IIfcObjectDefinition RelatingObject { get => GetAttr<IIfcObjectDefinition>(nameof(RelatingObject)); set => SetAttr(nameof(RelatingObject), value); }
        public IItemSet<IIfcObjectDefinition> RelatedObjects => GetList<IIfcObjectDefinition>(nameof(RelatedObjects));
    }

    public partial class IfcRelNests : Xbim.Ifc4.Kernel.IfcRelDecomposes, IIfcRelNests
    {
        public IIfcObjectDefinition RelatingObject { get => GetAttr<IIfcObjectDefinition>(nameof(RelatingObject)); set => SetAttr(nameof(RelatingObject), value); }
        public IItemSet<IIfcObjectDefinition> RelatedObjects => GetList<IIfcObjectDefinition>(nameof(RelatedObjects));
    }

    public abstract partial class IfcRelDefines : Xbim.Ifc4.Kernel.IfcRelationship, IIfcRelDefines
    {
    }

    public partial class IfcRelDefinesByProperties : Xbim.Ifc4.Kernel.IfcRelDefines, IIfcRelDefinesByProperties
    {
        public IItemSet<IIfcObjectDefinition> RelatedObjects => GetList<IIfcObjectDefinition>(nameof(RelatedObjects));
        public IIfcPropertySetDefinitionSelect RelatingPropertyDefinition { get => GetAttr<IIfcPropertySetDefinitionSelect>(nameof(RelatingPropertyDefinition)); set => SetAttr(nameof(RelatingPropertyDefinition), value); }
    }

    public partial class IfcRelDefinesByType : Xbim.Ifc4.Kernel.IfcRelDefines, IIfcRelDefinesByType
    {
        public IItemSet<IIfcObject> RelatedObjects => GetList<IIfcObject>(nameof(RelatedObjects));
        public IIfcTypeObject RelatingType { get => GetAttr<IIfcTypeObject>(nameof(RelatingType)); set => SetAttr(nameof(RelatingType), value); }
    }

    public abstract partial class IfcRelAssigns : Xbim.Ifc4.Kernel.IfcRelationship, IIfcRelAssigns
    {
        /// <summary>
        /// Xbim's IfcRelAssigns also has the RelatedObjectsType attribute, which this stub does not
        /// keep.
        /// </summary>
        public IItemSet<IIfcObjectDefinition> RelatedObjects => GetList<IIfcObjectDefinition>(nameof(RelatedObjects));
    }

    public partial class IfcRelAssignsToGroup : Xbim.Ifc4.Kernel.IfcRelAssigns, IIfcRelAssignsToGroup
    {
        public IIfcGroup RelatingGroup { get => GetAttr<IIfcGroup>(nameof(RelatingGroup)); set => SetAttr(nameof(RelatingGroup), value); }
    }
}
