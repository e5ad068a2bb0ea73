/*
 * Drives the storeys of a spatial model over the in-memory store, with the placeable and building
 * adapters mocked. Storeys are added with an elevation, a height and sometimes a building. Results
 * come from the elevation, height and building the test gives each storey.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Moq;
using Prisarix.ObjectLib.Spatial;
using Prisarix.ObjectLib.Spatial.Db;
using Prisarix.ObjectLib.Spatial.Model;
using Prisarix.ObjectLib.Spatial.Store;
using Xunit;

namespace Prisarix.Tests.Spatial
{
    /// <summary>
    /// The storeys of a spatial layout (the spatial model's levels over its store): copying a storey with its rooms
    /// onto a new one above, the floor numbers and visual heights of storeys in each building's pile, and removing
    /// a storey with what stands on it.
    /// </summary>
    public sealed class SpatialLevelsTests
    {
        /// <summary>
        /// The building that most storeys below belong to; storeys added without it, such as the
        /// shed, stand outside any building.
        /// </summary>
        private static readonly RowRef House = new("Building", 7);

        [Fact]
        public void A_copied_storey_joins_its_building_on_top_with_copies_of_its_rooms()
        {
            var store = new MemorySpatialStore();
            var model = new SpatialModel(store, Mock.Of<IPlaceables>(), Mock.Of<ILevelBuildings>());
            // The name is given with spaces around it, and the first assertion expects it trimmed.
            var ground = model.Levels.Add(" Ground ", 0, 3000, House);
            model.Levels.Add("First", 3000, 3000, House);
            var hall = model.Rooms.Add(ground, RoomContour.Parse("0 0;6000 0;6000 4000;0 4000"));
            model.Rooms.Add(ground, RoomContour.Parse("6000 0;9000 0;9000 4000;6000 4000"));
            // The shed has no building, so it does not count towards the house's next elevation.
            model.Levels.Add("Shed", 0, 2500);

            // The house's top is the first storey at 3000 with height 3000, so the copy is placed
            // at 6000.
            var copy = model.CopyLevel(ground, "Second", model.Levels.NextElevationIn(House), 3000);

            Assert.Equal("Ground", ground.Name);
            // The copy joins the house, and with three storeys already in the model it gets sort
            // order 4.
            Assert.Equal((6000.0, (RowRef?)House, 4), (copy.Elevation, RowRef.BuildingOf(copy), copy.SortOrder));
            // Ground is floor 1 and first is floor 2, so the copy on top is floor 3.
            Assert.Equal(3, model.Levels.FloorNumberOf(copy));
            // The copy's rooms carry the numbers 1 and 2, in order.
            Assert.Equal(new[] { "1", "2" }, model.Rooms.On(copy).Select(r => r.Number));
            var hallCopy = model.Rooms.On(copy)[0];
            // Each copied room is a new row with its own id, but it keeps the original's anchor
            // and contour text.
            Assert.NotEqual(hall.DbId, hallCopy.DbId);
            Assert.Equal((hall.X, hall.Y, hall.Contour), (hallCopy.X, hallCopy.Y, hallCopy.Contour));
            Assert.Equal(2, model.Rooms.On(ground).Length);
            // The copy at 6000 with height 3000 raises the house's top to 9000.
            Assert.Equal(9000, model.Levels.NextElevationIn(House));
            // Only storeys without a building count here, so the shed at 0 with height 2500 gives
            // 2500.
            Assert.Equal(2500, model.Levels.NextElevationIn(null));
        }

        [Fact]
        public void Storeys_below_ground_count_down_from_minus_one_and_a_storey_reaches_up_to_the_next()
        {
            var store = new MemorySpatialStore();
            var levels = new SpatialModel(store, Mock.Of<IPlaceables>(), Mock.Of<ILevelBuildings>()).Levels;
            var deep = levels.Add("B2", -6000, 3000, House);
            var basement = levels.Add("B1", -3000, 3000, House);
            var ground = levels.Add("G", 0, 3000, House);
            var tall = levels.Add("1", 3000, 3000, House);
            levels.Add("2", 7500, 3000, House);
            var shed = levels.Add("Shed", 0.5, 2000);

            // There is no floor zero: the storey at elevation 0 is floor 1 and the ones below
            // count -1, -2.
            Assert.Equal(new[] { -2, -1, 1, 2 }, new[] { deep, basement, ground, tall }.Select(levels.FloorNumberOf));
            // The shed at 0.5 mm, outside any building, is still floor 1.
            Assert.Equal(1, levels.FloorNumberOf(shed));
            // the gap up to the next storey, never less than the storey's own height
            Assert.Equal(4500, levels.StoreyHeightOf(tall));
            Assert.Equal(3000, levels.StoreyHeightOf(ground));
            // a storey is found by elevation within 1 mm, its name deciding between storeys at that elevation
            Assert.Same(shed, SpatialLevels.At(levels.InOrder, "Shed", 0.4));
            // Both ground (off by 0.9) and the shed (off by 0.4) are within 1 mm. Neither name
            // matches, and ground is expected.
            Assert.Same(ground, SpatialLevels.At(levels.InOrder, "Other", 0.9));
            // Ground is off by 2 and the shed by 1.5, both beyond 1 mm, so nothing is found.
            Assert.Null(SpatialLevels.At(levels.InOrder, "G", 2));
            // A zero height is refused.
            Assert.False(levels.SetHeight(ground, 0));
            // Once trimmed, the new name equals the current one, so nothing changes.
            Assert.False(levels.Rename(ground, "  G "));
        }

        [Fact]
        public void Removing_a_storey_removes_its_rooms_places_and_plans_and_nothing_of_other_storeys()
        {
            var store = new MemorySpatialStore();
            var model = new SpatialModel(store, Mock.Of<IPlaceables>(), Mock.Of<ILevelBuildings>());
            var ground = model.Levels.Add("G", 0, 3000);
            var first = model.Levels.Add("1", 3000, 3000);
            model.Rooms.Add(ground, RoomContour.Parse("0 0;10 0;10 10;0 10"));
            var kept = model.Rooms.Add(first, RoomContour.Parse("0 0;10 0;10 10;0 10"));
            // The place and plan are added straight to the store, so removal must find them by
            // their level.
            store.AddPlace(p => p.Level = ground);
            store.AddPlan(p => p.Level = ground);

            // Removing ground must take its room, place and plan with it and leave the first
            // storey and its room.
            Assert.True(model.Levels.Remove(ground));

            Assert.Equal(new[] { first }, store.Levels);
            Assert.Equal(new[] { kept }, store.Rooms);
            Assert.Empty(store.Places);
            Assert.Empty(store.Plans);
        }
    }
}
