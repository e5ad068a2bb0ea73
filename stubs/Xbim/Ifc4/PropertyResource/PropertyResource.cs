// Stand-in for Xbim, written from the callers: the IFC4 PropertyResource entities, their attributes kept by the model.
using System;
using System.Collections.Generic;
using Xbim.Common;
using Xbim.Ifc4.DateTimeResource;
using Xbim.Ifc4.Interfaces;
using Xbim.Ifc4.MeasureResource;
using Xbim.Ifc4.PresentationOrganizationResource;
using Xbim.Ifc4.UtilityResource;

namespace Xbim.Ifc4.PropertyResource
{
    public abstract partial class IfcPropertyAbstraction : PersistEntity, IIfcPropertyAbstraction
    {
    }

    public abstract partial class IfcProperty : Xbim.Ifc4.PropertyResource.IfcPropertyAbstraction, IIfcProperty
    {
        public IfcIdentifier Name { get => GetAttr<IfcIdentifier>(nameof(Name)); set => SetAttr(nameof(Name), value); }
        public IfcText? Description { get => GetAttr<IfcText?>(nameof(Description)); set => SetAttr(nameof(Description), value); }
    }

    public abstract partial class IfcSimpleProperty : Xbim.Ifc4.PropertyResource.IfcProperty, IIfcSimpleProperty
    {
    }

    public partial class IfcPropertySingleValue : Xbim.Ifc4.PropertyResource.IfcSimpleProperty, IIfcPropertySingleValue
    {
        /// <summary>
        /// Xbim's IfcPropertySingleValue also has a Unit attribute, which this stub does not have.
        /// </summary>
        public IIfcValue NominalValue { get => GetAttr<IIfcValue>(nameof(NominalValue)); set => SetAttr(nameof(NominalValue), value); }
    }
}
