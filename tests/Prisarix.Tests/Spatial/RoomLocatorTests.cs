/*
 * Checks how a room locator picks the room that holds a place, and how a room's local contour is
 * turned and moved onto its level. Rooms are built directly as rows with hand-written contours.
 * Each expected result follows from the room's anchor, its rotation and the place's level.
 */
using System.Linq;
using Prisarix.ObjectLib.Spatial.Db;
using Prisarix.ObjectLib.Spatial.Model;
using Xunit;

namespace Prisarix.Tests.Spatial
{
    public class RoomLocatorTests
    {
        /// <summary>
        /// The room's number is just its id as text; the locator tests need only its level, anchor
        /// and contour.
        /// </summary>
        private static DbSpatialRoom Room(int id, DbSpatialLevel level, double x, double y, string contour)
        {
            return new DbSpatialRoom { DbId = id, Level = level, Number = id.ToString(), X = x, Y = y, Contour = contour };
        }

        [Fact]
        public void APlaceIsInTheSmallestRoomOfItsOwnLevelThatHoldsIt()
        {
            var ground = new DbSpatialLevel { DbId = 1, Name = "Ground" };
            var first = new DbSpatialLevel { DbId = 2, Name = "First" };
            var hall = Room(10, ground, 0, 0, "0 0;20 0;20 10;0 10");
            // The store room's contour is local to its anchor at (2, 2).
            var store = Room(11, ground, 2, 2, "0 0;4 0;4 3;0 3");
            var upstairs = Room(12, first, 0, 0, "0 0;20 0;20 10;0 10");
            // A room with an empty contour is in the list, but none of the expected results below
            // name it.
            var noContour = Room(13, ground, 0, 0, "");
            var locator = new RoomLocator(new[] { hall, store, upstairs, noContour });

            // Both the hall (0..20 x 0..10) and the store (2..6 x 2..5 once anchored) hold (3, 3),
            // and the smaller store is expected to win.
            Assert.Same(store, locator.RoomOf(new DbSpatialPlace { Level = ground, X = 3, Y = 3 }));
            Assert.Same(hall, locator.RoomOf(new DbSpatialPlace { Level = ground, X = 15, Y = 5 }));
            // The hall has the same outline, but it lies on ground, so only the upstairs room
            // counts for a place on the first level.
            Assert.Same(upstairs, locator.RoomOf(new DbSpatialPlace { Level = first, X = 3, Y = 3 }));
            Assert.Null(locator.RoomOf(new DbSpatialPlace { Level = ground, X = 30, Y = 5 }));
            // A place with no level gets no room.
            Assert.Null(locator.RoomOf(new DbSpatialPlace { X = 3, Y = 3 }));
        }

        [Fact]
        public void ARotatedRoomLiesOnItsLevelAndSpreadsItsPlacesInsideIt()
        {
            var ground = new DbSpatialLevel { DbId = 1, Name = "Ground" };
            // Anchored at (10, 0) and turned 90 degrees: the local 0..4 x 0..2 box covers x 8..10, y 0..4 on the level.
            var turned = Room(20, ground, 10, 0, "0 0;4 0;4 2;0 2");
            turned.Rotation = 90;
            var contour = SpatialRooms.ContourOf(turned);

            // (9, 3) lies in the turned box x 8..10, y 0..4, while (11, 3) lies past the anchor on
            // the other side.
            Assert.True(contour.Contains(new PlanPoint(9, 3)));
            Assert.False(contour.Contains(new PlanPoint(11, 3)));
            var places = contour.Spread(6);
            Assert.Equal(6, places.Length);
            // Every spread point must lie strictly inside the turned box; the text of the point is
            // the failure message.
            Assert.All(places, point => Assert.True(point.X > 8 && point.X < 10 && point.Y > 0 && point.Y < 4, point.ToString()));
            Assert.Equal(6, places.Distinct().Count());
            // A contour with a coordinate that is not a number parses to null.
            Assert.Null(RoomContour.Parse("0 0;4 x;4 2"));
        }
    }
}
