/*
 * Loads, numbers, reloads, removes and restores rooms through the spatial model over the in-memory
 * store. Source rooms carry a number, a name, a height and an outline. Blank or missing source
 * values leave what is already stored. The restore test follows one room's stored image through
 * removal, a taken id and a removed storey.
 */
using System.Collections.Immutable;
using System.Linq;
using Moq;
using Prisarix.ObjectLib.Spatial.Model;
using Xunit;

namespace Prisarix.Tests.Spatial
{
    /// <summary>
    /// The rooms of a spatial layout (the spatial model's rooms): numbering, loading and reloading from a source
    /// model without losing manual edits, and undoing a removal under the room's old id.
    /// </summary>
    public sealed class SpatialRoomsTests
    {
        /// <summary>
        /// A 4000 by 3000 rectangle at the origin, shared by both tests.
        /// </summary>
        private static readonly RoomContour Square = RoomContour.Parse("0 0;4000 0;4000 3000;0 3000");

        [Fact]
        public void Rooms_are_numbered_after_the_highest_number_and_a_reload_keeps_what_the_source_leaves_blank()
        {
            var store = new MemorySpatialStore();
            var model = new SpatialModel(store, Mock.Of<IPlaceables>(), Mock.Of<ILevelBuildings>());
            var ground = model.Levels.Add("G", 0, 3000);
            var rooms = model.Rooms;
            // The number and name come with spaces, and the height is NaN, so the room takes the
            // storey's height of 3000.
            var seven = rooms.Load(ground, new SourceRoom("s7", " 7 ", " Hall ", double.NaN, ImmutableArray<PlanPoint>.Empty), Square);
            rooms.Load(ground, new SourceRoom("sA", "A1", "Store", 2500, ImmutableArray<PlanPoint>.Empty), Square);
            // With no number given, the room gets 8, one past the highest number 7; A1 is not a
            // number and is passed over.
            var next = rooms.Load(ground, new SourceRoom("s?", "", "Office", 2700, ImmutableArray<PlanPoint>.Empty), Square);

            Assert.Equal(("7", "Hall", 3000.0), (seven.Number, seven.Name, seven.Height));
            Assert.Equal("8", next.Number);
            // Rooms on a storey come back ordered 7, 8, A1.
            Assert.Equal(new[] { "7", "8", "A1" }, rooms.On(ground).Select(r => r.Number));

            rooms.SetName(seven, "Lobby");
            // A blank number and name keep what is stored, and 3000.0004 is no change from 3000,
            // so this reload reports no change.
            Assert.False(rooms.Reload(seven, ground, new SourceRoom("s7", "", "", 3000.0004, ImmutableArray<PlanPoint>.Empty), Square));
            Assert.Equal("Lobby", seven.Name);
            var moved = RoomContour.Parse("1000 0;5000 0;5000 3000;1000 3000");
            // The new number and outline apply. A height of 0 leaves 3000, and the manual name
            // Lobby stays.
            Assert.True(rooms.Reload(seven, ground, new SourceRoom("s7", "12", "", 0, ImmutableArray<PlanPoint>.Empty), moved));
            Assert.Equal(("12", "Lobby", 3000.0), (seven.Number, seven.Name, seven.Height));
            // The moved outline spans x 1000..5000, so 4500 is inside and 500 is not.
            Assert.True(SpatialRooms.ContourOf(seven).Contains(new PlanPoint(4500, 1500)));
            Assert.False(SpatialRooms.ContourOf(seven).Contains(new PlanPoint(500, 1500)));
        }

        [Fact]
        public void A_removed_room_comes_back_under_its_old_id_unless_its_storey_is_gone_or_the_id_is_taken()
        {
            var store = new MemorySpatialStore();
            var model = new SpatialModel(store, Mock.Of<IPlaceables>(), Mock.Of<ILevelBuildings>());
            var ground = model.Levels.Add("G", 0, 3000);
            // The room added first gets number 1, as the restore check expects.
            var room = model.Rooms.Add(ground, Square);
            model.Rooms.SetName(room, "Kitchen");
            // The image keeps the room's id, number, name, outline and level, so the room can be
            // restored after removal.
            var image = SpatialRooms.ImageOf(room);

            Assert.True(model.Rooms.Remove(room));
            var back = model.Rooms.Restore(image);

            Assert.Equal((room.DbId, "1", "Kitchen", room.Contour), (back.DbId, back.Number, back.Name, back.Contour));
            Assert.Same(ground, back.Level);
            // The restored room now holds the old id, so a second restore gets null.
            Assert.Null(model.Rooms.Restore(image));
            model.Rooms.Remove(back);
            model.Levels.Remove(ground);
            // With its storey removed, the image cannot be restored, and no room row is left.
            Assert.Null(model.Rooms.Restore(image));
            Assert.Empty(store.Rooms);
        }
    }
}
