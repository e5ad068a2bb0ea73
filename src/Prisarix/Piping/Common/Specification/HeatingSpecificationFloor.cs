/*
 * Builds a heating specification floor from TbFloorContour objects. Each added contour is stored,
 * and its room contours are registered through AddAreaContour; CreateRoom turns them into
 * HeatingSpecificationRoom instances. Floor objects are gathered from the area objects of all
 * stored contours on every read. CollectSpecData keeps the specification objects among them and
 * sorts them. SpecObjects is empty until CollectSpecData runs, and later AddFlourContour calls do
 * not refresh it.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.Acad.BuildingModel;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Report.Specification.BuildingModel;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.Piping.Common.Base;
using Prisarix.Studio;

namespace Prisarix.Piping.Common.Specification
{
    public sealed class HeatingSpecificationFloor : SpecificationFloor
    {
        private List<TbFloorContour> FloorContours { get; } = new List<TbFloorContour>();

        public HeatingSpecificationFloor()
        {
            // The empty room needs a reference to this floor, and a field initializer cannot pass
            // this, so the room is created in the constructor.
            EmptyRoom = new HeatingEmptySpecificationRoom(this);
        }

        public override EmptySpecificationRoom EmptyRoom { get; }

        public override IReadOnlyList<IBuildingModelFloorContour> Contours => FloorContours;

        private IReadOnlyList<Acad.IAreaObject> AreaFloorObjects
        {
            get
            {
                var areaObjects = new List<Acad.IAreaObject>();

                foreach (IAreaContour contour in FloorContours)
                {
                    areaObjects.AddRange(contour.AreaObjects);
                }

                return areaObjects;
            }
        }

        public override IReadOnlyList<Acad.IAreaObject> FloorObjects => AreaFloorObjects;
        /// <summary>
        /// With no contours yet, the base name is used. Otherwise the name comes from the RoomFloor
        /// of the first contour added.
        /// </summary>
        public override string FloorName => FloorContours.Count == 0 ? base.FloorName : FloorContours[0].RoomFloor.ToString();

        public override void AddFlourContour(IBuildingModelFloorContour contour)
        {
            var floorContour = contour as TbFloorContour;
            // The cast gives null for any contour that is not a TbFloorContour, so such a contour
            // throws here.
            Guard.ThrowIf.Variable.IsNull(floorContour);

            FloorContours.Add(floorContour);
            foreach (var roomContour in ((IAreaContour)floorContour).AreaObjects.OfType<RoomContour>())
            {
                AddAreaContour(roomContour);
            }
        }

        protected override SpecificationRoom CreateRoom(RoomContour roomContour) => new HeatingSpecificationRoom(roomContour);

        private List<IDbSpecificationObject> _specObjects = new List<IDbSpecificationObject>();
        public override List<IDbSpecificationObject> SpecObjects => _specObjects;

        public override void CollectSpecData()
        {
            // A new list replaces the old one, so calling this again does not add the same objects
            // twice.
            _specObjects = new List<IDbSpecificationObject>();

            foreach (var obj in AreaFloorObjects)
            {
                if (obj is IDbSpecificationObject specObject)
                {
                    _specObjects.Add(specObject);
                }
            }

            Studio.CollectionUtills.InsertionSortOfDifferentTypes(_specObjects);
        }
    }
}
