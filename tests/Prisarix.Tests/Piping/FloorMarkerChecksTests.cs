using System.Collections.Generic;
using System.Linq;
using Moq;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.CAE.ChecksLib;
using Prisarix.Common.Nets;
using Prisarix.Piping.Common.Base;
using Prisarix.Piping.Common.Checks.BuildingModel;
using Xunit;

namespace Prisarix.Tests.Piping
{
    /// <summary>
    /// The building model check of the heating (and piping) project's checks, its child "alignment markers": each floor
    /// contour must have an alignment marker that stands on it; every marker on a floor is a success, and a floor that
    /// none stands on is an error naming its building and floor.
    /// </summary>
    public sealed class FloorMarkerChecksTests
    {
        [Fact]
        public void A_floor_without_a_marker_is_an_error_naming_its_building_and_floor()
        {
            var net = new Mock<IAcadNet> { DefaultValue = DefaultValue.Mock };
            var marked = new TbFloorContour(net.Object) { AcId = Id(1), BuildingIndex = 1, RoomFloor = 1 };
            var bare = new TbFloorContour(net.Object) { BuildingIndex = 1, RoomFloor = 2 };
            var otherBuilding = new TbFloorContour(net.Object) { BuildingIndex = 3, RoomFloor = 7 };
            var nodes = new List<INode> { marked, bare, otherBuilding, Marker(net.Object, marked), Marker(net.Object, marked), Marker(net.Object, null) };
            net.SetupGet(n => n.Nodes).Returns(nodes);
            net.Setup(n => n.GetNodes<IBuildingModelFloorContour>()).Returns(new List<IBuildingModelFloorContour>());

            var group = new BuildingModelCheck(net.Object);
            group.DoCheck();
            var check = group.GetChildren<CaeBaseCheck>().OfType<FloorMarkerExistenceCheck>().Single();

            Assert.Equal(new IAcadObject[] { bare, otherBuilding }, check.ErrorList.Select(e => e.ErrorObject.Single()));
            Assert.Contains("3", check.ErrorList[1].ErrorMsg);
            Assert.Contains("7", check.ErrorList[1].ErrorMsg);
            Assert.Equal((2, 2), (check.CountErrorObject, check.CountSuccObject));
        }

        // the check tells a marker's floor by its id: the marked floor has one, the others (not yet saved, so an error
        // names no sheet of theirs) have none
        private static GlobalId Id(int paper) => new GlobalId(default, paper);

        private static TbFloorMarker Marker(IAcadNet net, TbFloorContour floor)
        {
            var marker = new TbFloorMarker(net);
            if (floor != null)
            {
                marker.AreaContours.Add(floor);
            }

            return marker;
        }
    }
}
