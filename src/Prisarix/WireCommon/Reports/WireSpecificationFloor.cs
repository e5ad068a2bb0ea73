/*
 * Wire specification for one floor. It keeps the floor contours added to it, passes the room
 * contours they hold to AddAreaContour, and gathers specification entries for every area object on
 * the floor. Objects that lie in no room go to a dedicated empty room, created in the constructor.
 * SpecObjects stays empty until CollectSpecData is called.
 */
using Prisarix.Acad;
using System.Collections.Generic;
using System.Linq;

using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Report.Specification.BuildingModel;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.Studio;

namespace Prisarix.WireCommon.Reports
{
    public sealed class WireSpecificationFloor : SpecificationFloor
    {
        public WireSpecificationFloor()
        {
            // The empty room keeps a reference to this floor and is created once, here, rather
            // than on each read.
            EmptyRoom = new WireEmptySpecificationRoom(this);
        }

        public override EmptySpecificationRoom EmptyRoom { get; }

        private List<IBuildingModelFloorContour> FloorContours { get; } = new ();

        /// <summary>
        /// Recomputed on each read from all floor contours and ordered with InsertionSort;
        /// FloorObjects and CollectSpecData both read through it.
        /// </summary>
        private IReadOnlyList<IAreaObject> AreaFloorObjects
        {
            get
            {
                var objects = new List<IAreaObject>();
                foreach (IAreaContour contour in FloorContours)
                { objects.AddRange(contour.AreaObjects); }

                objects.InsertionSort();
                return objects;
            }
        }

        public override IReadOnlyList<IAreaObject> FloorObjects => AreaFloorObjects;

        public override void AddFlourContour(IBuildingModelFloorContour contour)
        {
            // A null contour throws, and the error names it floorContour.
            Guard.ThrowIf.Variable.IsNull(contour, "floorContour");

            IBuildingModelFloorContour floorContour = contour;
            FloorContours.Add(contour);
            // Only the RoomContour entries among the contour's area objects go to AddAreaContour;
            // the other area objects are reached later through AreaFloorObjects.
            foreach (var c in floorContour.AreaObjects.OfType<RoomContour>())
            {
                AddAreaContour(c);
            }
        }

        public override IReadOnlyList<IBuildingModelFloorContour> Contours => FloorContours;

        protected override SpecificationRoom CreateRoom(RoomContour roomContour) => new WireSpecificationRoom(roomContour);

        private List<IDbSpecificationObject> _specObjects = new ();

        public override List<IDbSpecificationObject> SpecObjects => _specObjects;

        public override void CollectSpecData()
        {
            // A new list replaces the old one, so repeated calls do not duplicate entries; a
            // reference taken earlier from SpecObjects keeps pointing at the old list.
            _specObjects = new();

            foreach (var areaObject in AreaFloorObjects)
            {
                WireSpecObjectCollector.CollectSpecData(_specObjects, areaObject);
            }

            // Entries from all area objects are merged first and ordered together here.
            _specObjects.InsertionSortOfDifferentTypes();
        }
    }
}
