using System.Collections.Generic;
using System.Linq;
using Moq;
using Prisarix.Acad.BuildingModel;
using Prisarix.Heating.Nets.Module;
using Prisarix.Heating.Reports;
using Xunit;

namespace Prisarix.Tests.Heating
{
    /// <summary>
    /// The heating device node lists (the rows the device lists report's update command builds from the placed nodes):
    /// a node counts its devices floor by floor (a floor told by its building and number), the sheet list has a row a
    /// node and floor, the floors of the lists are those the nodes stand on, and a list of some floors has a row a node
    /// standing there with its count summed over those floors only.
    /// </summary>
    public sealed class DeviceNodeListsTests
    {
        [Fact]
        public void A_nodes_devices_are_counted_floor_by_floor_and_a_list_sums_them_over_its_floors()
        {
            IBuildingModelFloorContour first = Floor(1, 1), second = Floor(1, 2), annex = Floor(2, 1);
            var panel = Node("R-A", (first, 3), (Floor(1, 1), 2), (second, 1));
            var register = Node("S-B", (annex, 4));
            var nodes = new List<DeviceItemOnFloor> { panel, register };

            Assert.Equal(6, panel.TotalCount);
            var rows = HtDeviceRootUpdateCmdHelper.GetRecords(nodes);
            Assert.Equal(new[] { ("R-A", 1, 1, 5), ("R-A", 1, 2, 1), ("S-B", 2, 1, 4) },
                rows.Select(r => (r.HtDeviceNodeName, r.BuildingIndex, r.FloorNumber, r.Count)));

            var floors = HtDeviceRootUpdateCmdHelper.GetFloors(nodes);
            Assert.Equal(new[] { first, second, annex }, floors);

            var building = HtDeviceRootUpdateCmdHelper.GetDeviceRecords(new[] { first, second }, nodes);
            Assert.Equal(new[] { ("R-A", 6) }, building.Select(r => (r.ProjectName, r.Count)));
            var oneFloor = HtDeviceRootUpdateCmdHelper.GetDeviceRecords(new[] { Floor(1, 2) }, nodes);
            Assert.Equal(1, oneFloor.Single().Count);
            Assert.Equal(new[] { 4 }, HtDeviceRootUpdateCmdHelper.GetDeviceRecords(floors, nodes).Skip(1).Select(r => r.Count));
        }

        private static IBuildingModelFloorContour Floor(int building, int number) =>
            Mock.Of<IBuildingModelFloorContour>(f => f.BuildingIndex == building && f.RoomFloor == number);

        private static DeviceItemOnFloor Node(string name, params (IBuildingModelFloorContour Floor, int Devices)[] placed)
        {
            var node = new DeviceItemOnFloor(new HtSmoothPipeCaseDeviceNodeItem { ProjectName = name, DbName = name });
            foreach (var (floor, devices) in placed)
            {
                for (int i = 0; i < devices; i++)
                {
                    node.AddOneToFloor(floor);
                }
            }

            return node;
        }
    }
}
