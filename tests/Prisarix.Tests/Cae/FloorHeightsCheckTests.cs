using System.Linq;
using Moq;
using Prisarix.Acad.BuildingModel;
using Prisarix.CAE.ChecksLib.Checks;
using Xunit;

namespace Prisarix.Tests.Cae
{
    /// <summary>
    /// The project check "different floors have the same height mark" over the floor contours of the building model:
    /// floors are compared within their building, and contours of one floor at one height are parts of that floor.
    /// </summary>
    public class FloorHeightsCheckTests
    {
        [Fact]
        public void TwoFloorsOfOneBuildingAtOneHeightAreOneErrorAndOtherBuildingsAndPartsOfAFloorAreNot()
        {
            var first = Floor(1, 1, 3000);
            var second = Floor(1, 2, 3000.000001);

            var errors = DifferentFloorsHaveSameAbsoluteHeight.CheckAllFloors(new[]
            {
                first, second, Floor(2, 1, 3000), Floor(1, 3, 6000), Floor(1, 3, 6000),
            });

            var error = Assert.Single(errors);
            Assert.Equal(new[] { first, second }, error.ErrorObject.Cast<IBuildingModelFloorContour>());
            Assert.Contains("3000", error.ErrorMsg);
        }

        private static IBuildingModelFloorContour Floor(int building, int floor, double height)
        {
            var contour = new Mock<IBuildingModelFloorContour>();
            contour.SetupGet(f => f.BuildingIndex).Returns(building);
            contour.SetupGet(f => f.RoomFloor).Returns(floor);
            contour.SetupGet(f => f.FloorAbsolutHeight).Returns(height);
            return contour.Object;
        }
    }
}
