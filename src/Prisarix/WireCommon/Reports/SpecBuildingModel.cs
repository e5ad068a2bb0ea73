/*
 * Groups a net's nodes into buildings and floors for a specification report. InitializeReport
 * depends on its step order. FillData collects TFloorType contours and the area objects that lie
 * in none of them. BuildFloorDictionary attaches each contour to its building and floor, creating
 * buildings on demand, and wraps the loose objects in a synthetic contour on a separate unknown
 * floor. CollectSpecData then merges every floor's specification objects into one list. Buildings
 * is keyed and sorted by building index, so buildings contribute in ascending order, followed by
 * the unknown floor, before the final sort.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Report.Specification.BuildingModel;
using Prisarix.Common.Nets;
using Prisarix.Studio;

namespace Prisarix.WireCommon.Reports
{
    public sealed class SpecBuildingModel<TSpecificationFloorType, TFloorType>
    where TSpecificationFloorType: SpecificationFloor, new()
    where TFloorType: class, IBuildingModelFloorContour
    {
        private List<TFloorType> _floorList = new List<TFloorType>();
        private List<IAreaObject> _unknownObjects =  new List<IAreaObject>();
        public SortedDictionary<int, SpecificationBuilding<TSpecificationFloorType>> Buildings { get; } = 
            new SortedDictionary<int, SpecificationBuilding<TSpecificationFloorType>>();

        public TSpecificationFloorType UnknownFloor { get; private set; } = new TSpecificationFloorType();

        public List<IDbSpecificationObject> SpecObjects { get; private set; } = new List<IDbSpecificationObject>();
        public void InitializeReport(IAcadNet net)

        {
            FillData(net);
            BuildFloorDictionary(net);
            CollectSpecData();
        }

        private void CollectSpecData()
        {
            // A new list on each run keeps repeated initialization from duplicating objects.
            SpecObjects = new List<IDbSpecificationObject>();
            foreach (var building in Buildings.Values)
            {
                building.CollectSpecData();
                SpecObjects.AddRange(building.SpecObjects);
            }

            UnknownFloor.CollectSpecData();
            SpecObjects.AddRange(UnknownFloor.SpecObjects);

            // Sorts the combined list in place once every building and the unknown floor have
            // added their objects.
            CollectionUtills.InsertionSortOfDifferentTypes(SpecObjects);
        }

        private void BuildFloorDictionary(IAcadNet net)
        {
            // Clearing drops buildings left over from a previous net.
            Buildings.Clear();
            foreach (var floor in _floorList)
            {
                var floorRef = GetSpecificationFloor(
                    floor.BuildingIndex, floor.RoomFloor);    

                floorRef.AddFlourContour(floor);
            }

            // The unknown floor is recreated and flagged on every run.
            UnknownFloor = new TSpecificationFloorType() { IsUnknownFloor = true };
            // The synthetic contour is made by the net's factory and never placed in Buildings.
            // The guard throws if the factory does not return a TFloorType.
            var unknownContour = net.ObjectFactory.CreateObjectInstance(typeof(TFloorType)) as TFloorType;
            Guard.ThrowIf.Variable.IsNull(unknownContour, nameof(unknownContour));
            unknownContour.AreaObjects.AddRange(_unknownObjects);
            UnknownFloor.AddFlourContour(unknownContour);
        }

        /// <summary>
        /// Example: contours for building 2, floors 1 and 3, create building 2 once, and both
        /// floors come from its GetFloor.
        /// </summary>
        private TSpecificationFloorType GetSpecificationFloor(int buildingId, int floorId)
        {
            if (Buildings.TryGetValue(buildingId, out var building))
            {
                return building.GetFloor(floorId);
            }

            var newBuilding = new SpecificationBuilding<TSpecificationFloorType>() {BuildingId = buildingId};
            Buildings.Add(buildingId, newBuilding);

            return newBuilding.GetFloor(floorId);
        }
        
        
        
        private void FillData(IAcadNet net)
        {
            _floorList = new List<TFloorType>();
            _unknownObjects = new List<IAreaObject>();
            foreach (var node in net.Nodes)
            {
                if (node is TFloorType floorContour)
                {
                    _floorList.Add(floorContour);
                }

                // Unknown means a node that is an area object but not a contour, is an IAcadNode,
                // and has no TFloorType among its contours. A device inside only a non-floor
                // contour lands on the unknown floor.
                if (node is IAreaObject acadNode && 
                        node is not IAreaContour &&
                        node is IAcadNode &&
                        !acadNode.AreaContours.OfType<TFloorType>().Any())
                {
                    _unknownObjects.Add(acadNode);
                }
            }
        }
        
    }
}
