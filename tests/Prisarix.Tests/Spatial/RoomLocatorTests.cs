using Prisarix.ObjectLib.Spatial.Db;
using Prisarix.ObjectLib.Spatial.Model;
using Xunit;

namespace Prisarix.Tests.Spatial
{
    public class RoomLocatorTests
    {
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
            var noContour = Room(13, ground, 0, 0, "");
            var locator = new RoomLocator(new[] { hall, store, upstairs, noContour });

            Assert.Same(store, locator.RoomOf(new DbSpatialPlace { Level = ground, X = 3, Y = 3 }));
            Assert.Same(hall, locator.RoomOf(new DbSpatialPlace { Level = ground, X = 15, Y = 5 }));
            Assert.Same(upstairs, locator.RoomOf(new DbSpatialPlace { Level = first, X = 3, Y = 3 }));
            Assert.Null(locator.RoomOf(new DbSpatialPlace { Level = ground, X = 30, Y = 5 }));
            Assert.Null(locator.RoomOf(new DbSpatialPlace { X = 3, Y = 3 }));
        }
    }
}
