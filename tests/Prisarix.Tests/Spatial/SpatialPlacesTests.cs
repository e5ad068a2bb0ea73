/*
 * Places objects on the storeys of a spatial model over the in-memory store. Its placeables
 * adapter is mocked to know only the keys each test passes in. Store.Version tells whether a call
 * wrote anything. Rows added straight to the store set up duplicates, rows without a storey and
 * rows of unknown objects, so the tests can check what a write cleans up.
 */
using System.Collections.Immutable;
using System.Linq;
using Moq;
using Prisarix.ObjectLib.Spatial;
using Prisarix.ObjectLib.Spatial.Db;
using Prisarix.ObjectLib.Spatial.Model;
using Xunit;

namespace Prisarix.Tests.Spatial
{
    /// <summary>
    /// The objects placed on the storeys of a spatial layout (the spatial model's places over its store and the host's
    /// adapter of placeable objects): an object keeps one row, its turn stored in [0, 360), a placing that changes
    /// nothing is no write, and a write drops the object's later rows, rows without a storey and rows of objects the
    /// adapter no longer finds; the sign chooser is offered only while an object has no sign.
    /// </summary>
    public sealed class SpatialPlacesTests
    {
        /// <summary>
        /// Gone is never handed to the mocked adapter, so the model cannot find an object for it.
        /// </summary>
        private static readonly SpatialKey Lamp = new("Lamp", 1, 0), Pump = new("Pump", 2, 0), Gone = new("Valve", 3, 0);

        [Fact]
        public void An_object_is_placed_once_and_a_placing_or_move_that_changes_nothing_is_no_write()
        {
            var store = new MemorySpatialStore();
            var model = Model(store, Lamp, Pump);
            var ground = model.Levels.Add("G", 0, 3000);
            var first = model.Levels.Add("1", 3000, 3000);

            // Placing stores a turn of -90 as 270, which the StandOf assertion below confirms.
            Assert.True(model.Places.Place(Lamp, ground, new PlanPose(100, 200, -90), 900));
            int version = store.Version;
            // This differs by 0.0005 in x and height, and 270 is the stored turn, so the model is
            // expected not to write.
            Assert.False(model.Places.Place(Lamp, ground, new PlanPose(100.0005, 200, 270), 900.0005));
            // 630 is 270 plus a full turn, so it is no move.
            Assert.False(model.Places.Move(Lamp, new PlanPose(100, 200, 630)));
            // 0.0009 above the stored 900 is still no change.
            Assert.False(model.Places.SetHeight(Lamp, 900.0009));
            Assert.Equal(version, store.Version);
            Assert.Equal(new PlaceStand(270, 900, string.Empty), model.Places.StandOf(Lamp));
            // The mocked sign type 7 is offered because the lamp has no sign yet.
            Assert.Equal(7, model.Places.SignTypeToChoose(Lamp));

            // Placing again on another storey moves the lamp's one row instead of adding a second,
            // as the Single check below shows.
            Assert.True(model.Places.Place(Lamp, first, new PlanPose(100, 200, 0), 3900, "L1"));
            Assert.True(model.Places.Move(Lamp, new PlanPose(150, 200, 0)));
            // An empty sign returns false, and the row keeps L1.
            Assert.False(model.Places.SetSign(Lamp, string.Empty));
            var row = Assert.Single(store.Places);
            Assert.Equal((first.DbId, 150.0, "L1"), (row.Level.DbId, row.X, row.Sign));
            // Once the lamp has a sign, no sign type is offered.
            Assert.Null(model.Places.SignTypeToChoose(Lamp));
            Assert.Empty(model.Places.On(ground));
            Assert.Same(row, model.Places.On(first).Single());
            Assert.Equal(new[] { Pump }, model.Places.Unplaced.Select(p => p.Key));
            // The adapter does not know Gone, so it cannot be placed.
            Assert.False(model.Places.Place(Gone, ground, new PlanPose(0, 0, 0), 0));
            // A NaN coordinate is refused.
            Assert.False(model.Places.Place(Pump, ground, new PlanPose(double.NaN, 0, 0), 0));
        }

        [Fact]
        public void A_write_keeps_an_objects_first_row_and_drops_its_others_the_rows_without_a_storey_and_of_gone_objects()
        {
            var store = new MemorySpatialStore();
            var model = Model(store, Lamp, Pump);
            var ground = model.Levels.Add("G", 0, 3000);
            // The first lamp row added is the oldest, and the model is expected to keep it.
            var oldest = Row(store, Lamp, ground, 10);
            Row(store, Lamp, ground, 20);
            Row(store, Pump, null, 30);
            Row(store, Gone, ground, 40);

            // Of returns the oldest of the lamp's two rows, and nothing for an object the adapter
            // does not know.
            Assert.Same(oldest, model.Places.Of(Lamp));
            Assert.Null(model.Places.Of(Gone));
            // This one write drops the lamp's second row, the pump row without a storey and the
            // row of the unknown valve.
            Assert.True(model.Places.SetHeight(Lamp, 500));

            Assert.Same(oldest, Assert.Single(store.Places));
            Assert.Equal(500, oldest.Height);
            Assert.True(model.Places.Unplace(Lamp));
            // A second unplace finds no row and returns false.
            Assert.False(model.Places.Unplace(Lamp));
            Assert.Empty(store.Places);
        }

        private static SpatialModel Model(MemorySpatialStore store, params SpatialKey[] keys)
        {
            // Each mocked placeable has its key and sign type 7.
            var placeables = keys.Select(key => Mock.Of<IPlaceable>(p => p.Key == key && p.SignType == 7)).ToImmutableArray();
            var adapter = new Mock<IPlaceables>();
            adapter.SetupGet(a => a.All).Returns(placeables);
            // Of returns null for a key not passed in, because FirstOrDefault yields null for a
            // reference type.
            adapter.Setup(a => a.Of(It.IsAny<SpatialKey>())).Returns((SpatialKey key) => placeables.FirstOrDefault(p => p.Key == key));
            return new SpatialModel(store, adapter.Object, Mock.Of<ILevelBuildings>());
        }

        /// <summary>
        /// Adds a row straight to the store, bypassing the model's rules, to set up rows the model
        /// must later clean up.
        /// </summary>
        private static DbSpatialPlace Row(MemorySpatialStore store, SpatialKey key, DbSpatialLevel level, double x) =>
            store.AddPlace(place =>
            {
                key.WriteTo(place);
                place.Level = level;
                place.X = x;
            });
    }
}
