// Stand-in for Xbim, written from the callers: the IFC4 MeasureResource entities, their attributes kept by the model.
using System;
using System.Collections.Generic;
using Xbim.Common;
using Xbim.Ifc4.DateTimeResource;
using Xbim.Ifc4.Interfaces;
using Xbim.Ifc4.MeasureResource;
using Xbim.Ifc4.PresentationOrganizationResource;
using Xbim.Ifc4.UtilityResource;

namespace Xbim.Ifc4.MeasureResource
{
    public partial class IfcSIUnit : PersistEntity, IIfcSIUnit
    {
        /// <summary>
        /// UnitType and Name are nullable here, whereas in Xbim both are plain, non-nullable enums.
        /// </summary>
        public IfcUnitEnum? UnitType { get => GetAttr<IfcUnitEnum?>(nameof(UnitType)); set => SetAttr(nameof(UnitType), value); }
        public IfcSIPrefix? Prefix { get => GetAttr<IfcSIPrefix?>(nameof(Prefix)); set => SetAttr(nameof(Prefix), value); }
        public IfcSIUnitName? Name { get => GetAttr<IfcSIUnitName?>(nameof(Name)); set => SetAttr(nameof(Name), value); }
    }

    public partial class IfcUnitAssignment : PersistEntity, IIfcUnitAssignment
    {
        public IItemSet<IIfcUnit> Units => GetList<IIfcUnit>(nameof(Units));
    }
}
