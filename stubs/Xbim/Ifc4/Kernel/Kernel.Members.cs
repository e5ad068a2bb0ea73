// Stand-in for Xbim, written from the callers: what kernel entities do besides keeping attributes.
using System.Collections.Generic;
using System.Linq;
using Xbim.Common;
using Xbim.Ifc4.GeometricConstraintResource;
using Xbim.Ifc4.GeometryResource;
using Xbim.Ifc4.Interfaces;
using Xbim.Ifc4.MeasureResource;
using Xbim.Ifc4.ProductExtension;
using Xbim.Ifc4.RepresentationResource;
using Xbim.Ifc4.UtilityResource;

namespace Xbim.Ifc4.Kernel
{
    public abstract partial class IfcRoot
    {
        /// <summary>
        /// A new rooted entity gets a fresh global id and the model's owner history.
        /// </summary>
        protected internal override void OnCreated()
        {
            SetValueRaw(nameof(GlobalId), IfcGloballyUniqueId.NewId());
            if (Store != null)
                SetValueRaw(nameof(OwnerHistory), Store.OwnerHistoryAddNew);
        }
    }

    public abstract partial class IfcObjectDefinition
    {
        public IEnumerable<IIfcRelAggregates> IsDecomposedBy
            => Referencing<IIfcRelAggregates>(r => ReferenceEquals(r.RelatingObject, this));

        public IEnumerable<IIfcRelAggregates> Decomposes
            => Referencing<IIfcRelAggregates>(r => r.RelatedObjects.Contains(this));

        /// <summary>
        /// Adds the part to this object's first aggregation, making one when there is none.
        /// </summary>
        protected void AddDecomposingObject(IIfcObjectDefinition part)
        {
            var relation = IsDecomposedBy.FirstOrDefault();
            if (relation == null)
            {
                relation = Store.Instances.New<IfcRelAggregates>();
                relation.RelatingObject = this;
            }
            relation.RelatedObjects.Add(part);
        }
    }

    public abstract partial class IfcObject
    {
        public IEnumerable<IIfcRelDefinesByProperties> IsDefinedBy
            => Referencing<IIfcRelDefinesByProperties>(r => r.RelatedObjects.Contains(this));
    }

    public partial class IfcProject
    {
        public IEnumerable<IIfcSite> Sites
            => IsDecomposedBy.SelectMany(r => r.RelatedObjects).OfType<IIfcSite>();

        /// <summary>
        /// The 3D model context: the geometric context of type "Model", or else the first geometric
        /// context; null before Initialize.
        /// </summary>
        public IIfcGeometricRepresentationContext ModelContext
        {
            get
            {
                var contexts = RepresentationContexts.OfType<IIfcGeometricRepresentationContext>().ToList();
                return contexts.FirstOrDefault(c => c.ContextType.HasValue
                                                    && string.Equals(c.ContextType.Value, "Model", System.StringComparison.OrdinalIgnoreCase))
                       ?? contexts.FirstOrDefault();
            }
        }

        /// <summary>
        /// Gives the project its units and a 3D model context whose world coordinate system is at the
        /// origin; needs an open transaction.
        /// </summary>
        public void Initialize(ProjectUnits units)
        {
            var assignment = Store.Instances.New<Xbim.Ifc4.MeasureResource.IfcUnitAssignment>();
            // SIUnitsUK: lengths in millimetres, areas in square metres, volumes in cubic metres.
            assignment.Units.Add(SiUnit(IfcUnitEnum.LENGTHUNIT, IfcSIUnitName.METRE, IfcSIPrefix.MILLI));
            assignment.Units.Add(SiUnit(IfcUnitEnum.AREAUNIT, IfcSIUnitName.SQUARE_METRE, null));
            assignment.Units.Add(SiUnit(IfcUnitEnum.VOLUMEUNIT, IfcSIUnitName.CUBIC_METRE, null));
            assignment.Units.Add(SiUnit(IfcUnitEnum.PLANEANGLEUNIT, IfcSIUnitName.RADIAN, null));
            assignment.Units.Add(SiUnit(IfcUnitEnum.MASSUNIT, IfcSIUnitName.GRAM, IfcSIPrefix.KILO));
            assignment.Units.Add(SiUnit(IfcUnitEnum.TIMEUNIT, IfcSIUnitName.SECOND, null));
            UnitsInContext = assignment;

            var origin = Store.Instances.New<IfcCartesianPoint>();
            origin.Coordinates.Add(0.0);
            origin.Coordinates.Add(0.0);
            origin.Coordinates.Add(0.0);
            var world = Store.Instances.New<IfcAxis2Placement3D>();
            world.Location = origin;
            var context = Store.Instances.New<IfcGeometricRepresentationContext>();
            context.ContextType = "Model";
            context.CoordinateSpaceDimension = 3;
            context.Precision = 1e-5;
            context.WorldCoordinateSystem = world;
            RepresentationContexts.Add(context);
        }

        private IIfcSIUnit SiUnit(IfcUnitEnum type, IfcSIUnitName name, IfcSIPrefix? prefix)
        {
            var unit = Store.Instances.New<Xbim.Ifc4.MeasureResource.IfcSIUnit>();
            unit.UnitType = type;
            unit.Name = name;
            unit.Prefix = prefix;
            return unit;
        }

        public void AddBuilding(IfcBuilding building) => AddDecomposingObject(building);

        public void AddSite(IfcSite site) => AddDecomposingObject(site);
    }
}
