// Stand-in for Xbim, written from the callers: the IFC4 ActorResource entities, their attributes kept by the model.
using System;
using System.Collections.Generic;
using Xbim.Common;
using Xbim.Ifc4.DateTimeResource;
using Xbim.Ifc4.Interfaces;
using Xbim.Ifc4.MeasureResource;
using Xbim.Ifc4.PresentationOrganizationResource;
using Xbim.Ifc4.UtilityResource;

namespace Xbim.Ifc4.ActorResource
{
    public partial class IfcPerson : PersistEntity, IIfcPerson
    {
        public IfcLabel? FamilyName { get => GetAttr<IfcLabel?>(nameof(FamilyName)); set => SetAttr(nameof(FamilyName), value); }
        public IfcLabel? GivenName { get => GetAttr<IfcLabel?>(nameof(GivenName)); set => SetAttr(nameof(GivenName), value); }
    }

    public partial class IfcOrganization : PersistEntity, IIfcOrganization
    {
        public IfcLabel Name { get => GetAttr<IfcLabel>(nameof(Name)); set => SetAttr(nameof(Name), value); }
        public IfcText? Description { get => GetAttr<IfcText?>(nameof(Description)); set => SetAttr(nameof(Description), value); }
    }

    public partial class IfcPersonAndOrganization : PersistEntity, IIfcPersonAndOrganization
    {
        public IIfcPerson ThePerson { get => GetAttr<IIfcPerson>(nameof(ThePerson)); set => SetAttr(nameof(ThePerson), value); }
        public IIfcOrganization TheOrganization { get => GetAttr<IIfcOrganization>(nameof(TheOrganization)); set => SetAttr(nameof(TheOrganization), value); }
    }
}
