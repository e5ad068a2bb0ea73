// Stand-in for Xbim, written from the callers: the IFC4 UtilityResource entities, their attributes kept by the model.
using System;
using System.Collections.Generic;
using Xbim.Common;
using Xbim.Ifc4.DateTimeResource;
using Xbim.Ifc4.Interfaces;
using Xbim.Ifc4.MeasureResource;
using Xbim.Ifc4.PresentationOrganizationResource;
using Xbim.Ifc4.UtilityResource;

namespace Xbim.Ifc4.UtilityResource
{
    public partial class IfcOwnerHistory : PersistEntity, IIfcOwnerHistory
    {
        /// <summary>
        /// Xbim's IfcOwnerHistory also has State, LastModifiedDate, LastModifyingUser and
        /// LastModifyingApplication, while this stub keeps only these four attributes.
        /// </summary>
        public IIfcPersonAndOrganization OwningUser { get => GetAttr<IIfcPersonAndOrganization>(nameof(OwningUser)); set => SetAttr(nameof(OwningUser), value); }
        public IIfcApplication OwningApplication { get => GetAttr<IIfcApplication>(nameof(OwningApplication)); set => SetAttr(nameof(OwningApplication), value); }
        public IfcChangeActionEnum? ChangeAction { get => GetAttr<IfcChangeActionEnum?>(nameof(ChangeAction)); set => SetAttr(nameof(ChangeAction), value); }
        public IfcTimeStamp CreationDate { get => GetAttr<IfcTimeStamp>(nameof(CreationDate)); set => SetAttr(nameof(CreationDate), value); }
    }

    public partial class IfcApplication : PersistEntity, IIfcApplication
    {
        public IIfcOrganization ApplicationDeveloper { get => GetAttr<IIfcOrganization>(nameof(ApplicationDeveloper)); set => SetAttr(nameof(ApplicationDeveloper), value); }
        public IfcLabel Version { get => GetAttr<IfcLabel>(nameof(Version)); set => SetAttr(nameof(Version), value); }
        public IfcLabel ApplicationFullName { get => GetAttr<IfcLabel>(nameof(ApplicationFullName)); set => SetAttr(nameof(ApplicationFullName), value); }
        public IfcIdentifier ApplicationIdentifier { get => GetAttr<IfcIdentifier>(nameof(ApplicationIdentifier)); set => SetAttr(nameof(ApplicationIdentifier), value); }
    }
}
