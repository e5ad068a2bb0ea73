/*
 * Wraps a specification building and its floors as read-only items for the room report. The
 * building is the first contour of the first floor. Each floor becomes a FloorSpecItem holding one
 * RoomSpecItem per room plus one for the floor's empty room.
 */
using Prisarix.Acad.BuildingModel;
using Prisarix.CAE.Report.Specification.BuildingModel;
using System.Collections.Generic;
using System.Linq;

namespace Prisarix.CAE.Report.RoomSpecification
{
	public sealed class BuildingSpecItem
	{
		public BuildingSpecItem(SpecificationBuilding building)
		{
			Guard.ThrowIf.Argument.IsNull(building);

			// First() throws if the building has no floors or its first floor has no contours; the
			// same holds for each floor's contours below.
			Building = building.Floors.First().Contours.First();
			Floors = building.Floors.Select(CreateFloorItem).ToList();
		}

		private FloorSpecItem CreateFloorItem(SpecificationFloor floor) => new(floor);

		public IBuildingModelFloorContour Building { get; }
		public IReadOnlyList<FloorSpecItem> Floors { get; }
	}

	public sealed class FloorSpecItem
	{
		public IBuildingModelFloorContour Floor { get; }
		public IReadOnlyList<RoomSpecItem> Rooms { get; }
		public RoomSpecItem EmptyRoom { get; }

		public FloorSpecItem(SpecificationFloor floor)
		{
			Guard.ThrowIf.Argument.IsNull(floor);

			Floor = floor.Contours.First();
			// Room items keep the order of floor.FloorRooms.
			Rooms = floor.FloorRooms.Select(GetRooms).ToList();
			EmptyRoom = new RoomSpecItem(floor.EmptyRoom);
		}

		private RoomSpecItem GetRooms(SpecificationRoom room) => new(room);
	}
}
