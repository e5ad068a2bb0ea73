/*
 * Builds an IFC building from a building model inside a model transaction, with one storey per
 * floor, and then sorts later products into spatial containment relations. Create makes the
 * building and its containment relation, then CreateFloors adds a placed storey and a relation of
 * its own for each floor, recording both in dictionaries. AddElement reads those dictionaries: a
 * product whose floor contour maps to a storey joins that storey's relation, and any other product
 * joins the building's relation.
 */
using Prisarix.Acad.BuildingModel;
using Prisarix.Utils.Point3d;
using System.Collections.Generic;
using Xbim.Ifc4.Interfaces;
using Xbim.Ifc4.GeometricConstraintResource;
using Xbim.Ifc4;
using Xbim.Ifc4.MeasureResource;
using Xbim.Ifc4.ProductExtension;
namespace Prisarix.IfcTools
{
    internal sealed class IfcBuildingDecorator
    {
        /// <summary>
        /// Maps each floor contour to the storey made for it; AddElement looks products up here by
        /// their Floor, and FloorsDictionary exposes the same map read-only.
        /// </summary>
        private readonly Dictionary<IBuildingModelFloorContour, IIfcBuildingStorey> _floors =
            new Dictionary<IBuildingModelFloorContour, IIfcBuildingStorey>();

        /// <summary>
        /// Holds the containment relation of each storey, filled in step with _floors so every
        /// storey found there also has a relation here.
        /// </summary>
        private readonly Dictionary<IIfcBuildingStorey, IIfcRelContainedInSpatialStructure> _floorsRelatedElements
            = new Dictionary<IIfcBuildingStorey, IIfcRelContainedInSpatialStructure>();

        /// <summary>
        /// Containment relation of the building itself, used for products with no floor or a floor
        /// that has no storey.
        /// </summary>
        private readonly IIfcRelContainedInSpatialStructure _relatedElement;

        private IfcBuildingDecorator(IIfcRelContainedInSpatialStructure relation, IIfcBuilding building)
        {
            _relatedElement = relation;
            IfcBuilding = building;
        }

        public IReadOnlyDictionary<IBuildingModelFloorContour, IIfcBuildingStorey> FloorsDictionary => _floors;

        public IIfcBuilding IfcBuilding { get; }

        public static IfcBuildingDecorator Create(IIfcModelDecorator model,
            Prisarix.CAE.Module.BuildingModel.IFaces.IBuildingModelBuilding buildingModel)
        {
            using (model.BeginTransaction())
            {
                // The name is null when buildingModel is null; the building and its relation come
                // first because the constructor needs both.
                var building = CreateBuilding(model, buildingModel?.Text);
                var relation = CreateRelation(model, building);
                if (building is null || relation is null)
                {
                    return null;
                }

                var bui = new IfcBuildingDecorator(relation, building);
                bui.CreateFloors(model, buildingModel, building);
                model.Commit();
                return bui;
            }
        }

        private void CreateFloors(IIfcModelDecorator model,
            Prisarix.CAE.Module.BuildingModel.IFaces.IBuildingModelBuilding buildingModel,
            IIfcSpatialStructureElement building)
        {
            foreach (var floorWrapper in buildingModel.Floors)
            {
                var storey = model.InstanceFactory.BuildingStorey(x => { });
                storey.Name = floorWrapper.Text;
                storey.CompositionType = IfcElementCompositionEnum.ELEMENT;
                var placement = model.InstanceFactory.LocalPlacement(x => { });
                var axis = model.InstanceFactory.Axis2Placement3D(x => { });
                // The storey origin is the floor marker's area position plus (0, 0, height); for a
                // height of 3.0 the added point is (0, 0, 3.0), and Elevation below is also 3.0.
                axis.Location = model.CreatePoint(floorWrapper.Marker.AreaPosition +
                                                  new Point3d(0, 0, floorWrapper.FloorContour.FloorAbsolutHeight));
                placement.RelativePlacement = axis;
                storey.ObjectPlacement = placement;
                storey.OwnerHistory.OwningUser = model.DefaultOwningUser;
                storey.OwnerHistory.OwningApplication = model.DefaultOwningApplication;
                storey.Elevation = floorWrapper.FloorContour.FloorAbsolutHeight;
                // Nests the storey under the building, while products are attached to it through
                // the relation made below.
                building.AddToSpatialDecompositionEx(storey);
                // A repeated floor contour replaces the earlier entry, which leaves the earlier
                // storey in the building but out of AddElement's reach.
                _floors[floorWrapper.FloorContour] = storey;
                var relation = model.InstanceFactory.RelContainedInSpatialStructure(x => { });
                relation.RelatingStructure = storey;
                _floorsRelatedElements[storey] = relation;
                model.Commit();
            }
        }

        private static IIfcBuilding CreateBuilding(IIfcModelDecorator model, string name)
        {
            var building = model.InstanceFactory.Building(x => { });
            building.Name = name;
            building.OwnerHistory.OwningUser = model.DefaultOwningUser;
            building.OwnerHistory.OwningApplication = model.DefaultOwningApplication;
            building.CompositionType = IfcElementCompositionEnum.ELEMENT;
            building.ObjectPlacement = model.InstanceFactory.LocalPlacement(x => { });
            // The cast checks the placement just assigned, and a relative placement is added only
            // when none exists, anchoring the building at (0, 0, 0).
            var localPlacement = building.ObjectPlacement as IIfcLocalPlacement;
            if (!(localPlacement is null) && localPlacement.RelativePlacement is null)
            {
                localPlacement.RelativePlacement = model.InstanceFactory.Axis2Placement3D(x => { });
                var axis = localPlacement.RelativePlacement as IIfcAxis2Placement3D;
                var p = model.InstanceFactory.CartesianPoint(x => { });
                p.SetXYZ(0, 0, 0);
                axis.Location = p;
            }

            model.AddBuilding(building);
            model.Commit();
            return building;
        }

        private static IIfcRelContainedInSpatialStructure CreateRelation(IIfcModelDecorator model,
            IIfcSpatialElement building)
        {
            // Without a building no relation is made, and Create then returns null.
            if (building is null)
            {
                return null;
            }

            var relation = model.InstanceFactory.RelContainedInSpatialStructure(x => { });
            relation.RelatingStructure = building;
            model.Commit();
            return relation;
        }

        public void AddElement(IIfcProduct ifcObj, IBuildingModelObject buildingModelObject)
        {
            if (ifcObj is null)
            {
                return;
            }

            // A Floor with no matching storey, such as a contour that is not among the building's
            // floors, falls through to the building relation.
            if (!(buildingModelObject.Floor is null) && _floors.TryGetValue(buildingModelObject.Floor, out var floor))
            {
                _floorsRelatedElements[floor].RelatedElements.Add(ifcObj);
                return;
            }

            _relatedElement.RelatedElements.Add(ifcObj);
        }
    }
}
