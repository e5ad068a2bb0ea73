/*
 * Builds small OPS nets from mocked panels, loops and devices, wraps them in OpsRootCheck and runs
 * one named child check at a time. Each test asserts which objects land in ErrorList, what the
 * messages name and how many objects pass. In the first test a device joins a loop through a
 * socket whose Master is that loop. In the later tests a panel lists its loops as IOpsSlotSocket
 * children, and each loop returns its devices from GetSlaveDevicesByNumberDeep(true). The floor
 * check reads a device's floor through its room contour, and the trace check walks the point item
 * tree under the loop's BusNet root.
 */
using System.Collections.Generic;
using System.Linq;
using Moq;
using Prisarix.Acad;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.Acad.BuildingModel;
using Prisarix.CAE.ChecksLib;
using Prisarix.ObjectLib.WireCommon.Traces.Trace;
using Prisarix.OPS.CheckModule;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.OPS.Db.DbTables.DbDevices;
using Prisarix.OPS.Db.Enums;
using Prisarix.OPS.Interfaces.BusNet;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.Studio.Tree;
using Prisarix.OPS.Interfaces.OpsDeviceShells.FireAlarm;
using Xunit;

namespace Prisarix.Tests.Ops
{
    /// <summary>
    /// The OPS root check's checks of how devices are joined: a device is connected to a master loop unless it works
    /// alone (an autonomous device that is connected is an error too), a wired socket on a wireless loop is an error, a
    /// device that needs a base has one, the traces of a cable loop reach each of its devices, and a loop (other than
    /// RS-485 or radial) runs over adjacent floors only.
    /// </summary>
    public sealed class DeviceConnectionChecksTests
    {
        [Fact]
        public void Unconnected_autonomous_but_connected_or_wired_to_wireless_devices_and_ones_missing_a_base_are_errors()
        {
            var net = new OpsNet();
            // One cable loop and one radio loop; the error messages are expected to name them by
            // these markings.
            var wired = Master("Ш1", OpsSlotSocketConnectionType.Cable);
            var radio = Master("Р1", OpsSlotSocketConnectionType.Radio);
            Device<IOpsNotifier>(net, "О1", wired);
            // О2: no master and not autonomous, so it is reported.
            var alone = Device<IOpsNotifier>(net, "О2", null);
            // О3: autonomous and unconnected, so it raises no error.
            Device<IOpsNotifier>(net, "О3", null, autonomous: true);
            // О4: autonomous yet connected to the cable loop, so it is reported.
            var autonomous = Device<IOpsNotifier>(net, "О4", wired, autonomous: true);
            // О5's socket is cable, but its master is the radio loop.
            var mismatch = Device<IOpsNotifier>(net, "О5", radio);
            // П1 has no master, yet it is not among the three errors.
            Device<IOpsLinearSensorReceiver>(net, "П1", null);
            var based = Device<IOpsDeviceWithBasement>(net, "И1", wired);
            // И1 needs a base and has one, so it passes the base check.
            Mock.Get(based).SetupGet(d => d.HasBase).Returns(true);
            Mock.Get(based).SetupGet(d => d.SensorBase).Returns(new DbOpsFireSensorBase());
            var baseless = Device<IOpsDeviceWithBasement>(net, "И2", wired);
            // И2 needs a base, but SensorBase is never set up; it is the base check's only error.
            Mock.Get(baseless).SetupGet(d => d.HasBase).Returns(true);
            // HasBase stays false for И3, and the base check counts it neither as passed nor as
            // failed.
            Device<IOpsDeviceWithBasement>(net, "И3", wired);
            var root = new OpsRootCheck(net.Net.Object, Mock.Of<IEmptyTraceCanalCreatorService>());

            var connection = OpsNet.Run(root, "Ops13Check");
            // The errors are expected in the order the devices were added, with exactly one object
            // each.
            Assert.Equal(new[] { alone, autonomous, mismatch }, connection.ErrorList.Select(error => error.ErrorObject.Single()));
            // Six devices raise no error, yet only two count as successes, so the check leaves
            // some devices out of its counts.
            Assert.Equal(3, connection.CountErrorObject);
            Assert.Equal(2, connection.CountSuccObject);
            // ErrorList[1] is О4, and its message names the loop it should not be on.
            Assert.Contains("Ш1", connection.ErrorList[1].ErrorMsg);
            Assert.Contains("Р1", connection.ErrorList[2].ErrorMsg);

            var bases = OpsNet.Run(root, "OpsDeviceBasementCheck");
            Assert.Equal(1, bases.CountSuccObject);
            Assert.Same(baseless, Assert.Single(bases.ErrorList).ErrorObject.Single());
        }

        [Fact]
        public void A_loop_over_non_adjacent_floors_is_an_error_unless_it_is_an_RS485_or_radial_loop()
        {
            var net = new OpsNet();
            var panel = OpsNet.Of<IControlDevice>();
            panel.SetupGet(p => p.Label).Returns("ППК-1");
            // Ш1 spans floors 1 and 2 (the repeated 2 is fine), Ш2 jumps from 3 to 1, Ш3 is
            // RS-485, and Ш4 and Ш5 are radial, one by each topology value.
            panel.Setup(p => p.GetChildren<IOpsSlotSocket>()).Returns(new List<IOpsSlotSocket>
            {
                Loop(net, panel.Object, "Ш1", OpsLinkTypeEnum.AdIP, OpsTrainTopologyTypeEnum.Ring, 1, 2, 2),
                Loop(net, panel.Object, "Ш2", OpsLinkTypeEnum.AdIP, OpsTrainTopologyTypeEnum.Ring, 3, 1),
                Loop(net, panel.Object, "Ш3", OpsLinkTypeEnum.RS485, OpsTrainTopologyTypeEnum.Ring, 1, 3),
                Loop(net, panel.Object, "Ш4", OpsLinkTypeEnum.AdIP, OpsTrainTopologyTypeEnum.Radial, 1, 3),
                // a radial line as the fire schema report names it
                Loop(net, panel.Object, "Ш5", OpsLinkTypeEnum.AdIP, OpsTrainTopologyTypeEnum.RAD, 1, 3),
            });
            net.Add(panel);

            var check = OpsNet.Run(new OpsRootCheck(net.Net.Object, Mock.Of<IEmptyTraceCanalCreatorService>()), "Ops08Check");

            // Only Ш1 counts as a success; the loops of the exempt kinds count neither way.
            Assert.Equal(1, check.CountSuccObject);
            var error = Assert.Single(check.ErrorList);
            // The error is filed against the panel, not against the loop.
            Assert.Same(panel.Object, Assert.Single(error.ErrorObject));
            Assert.Contains("Ш2", error.ErrorMsg);
            // Floors are listed in ascending order: devices on floors 3 and 1 give "1, 3".
            Assert.Contains("1, 3", error.ErrorMsg);
        }

        private static IOpsSlotSocket Loop(OpsNet net, IControlDevice panel, string name, OpsLinkTypeEnum link,
            OpsTrainTopologyTypeEnum topology, params int[] floors)
        {
            var loop = OpsNet.Of<IOpsSlotSocket>();
            loop.SetupGet(s => s.IsSlotMaster).Returns(true);
            loop.SetupGet(s => s.Name).Returns(name);
            loop.SetupGet(s => s.LinkType).Returns(link);
            loop.SetupGet(s => s.BusSlotType).Returns(topology);
            loop.SetupGet(s => s.ParentObject).Returns(panel);
            // Each floor number becomes one device whose only area contour is a RoomContour
            // holding a floor contour with that RoomFloor.
            loop.Setup(s => s.GetSlaveDevicesByNumberDeep(true)).Returns(floors.Select(floor =>
            {
                var level = OpsNet.Of<IBuildingModelFloorContour>();
                level.SetupGet(f => f.RoomFloor).Returns(floor);
                var room = new RoomContour(net.Net.Object);
                room.AreaContours.Add(level.Object);
                var device = OpsNet.Of<IOpsDevice>();
                device.SetupGet(d => d.AreaContours).Returns(new List<IAreaContour> { room });
                return device.Object;
            }).ToList());
            return loop.Object;
        }

        [Fact]
        public void A_device_of_a_cable_loop_that_the_loops_traces_do_not_reach_is_an_error()
        {
            var net = new OpsNet();
            var panel = OpsNet.Of<IControlDevice>();
            panel.SetupGet(p => p.IsMasterDevice).Returns(true);
            panel.SetupGet(p => p.TitleName).Returns("ППК-1");
            // Three devices, titled so that an error message can be matched to the device it
            // names.
            var (d1, d2, d3) = (Titled("И1"), Titled("И2"), Titled("И3"));
            var base1 = OpsNet.Of<IOpsDevice>().Object;
            // base1 is a child of d1 and appears in no trace, yet the first loop passes, so a
            // device reached through its parent counts as reached.
            Mock.Get(d1).Setup(d => d.GetChildren<IOpsDevice>()).Returns(new List<IOpsDevice> { base1 });
            // One trace tree serves every loop: a root with no device, d1's point under it and
            // d2's point under d1's; d3 appears nowhere.
            var traced = Point<IBusMainPointItem>(null, Point<IBusPointItem>(d1, Point<IBusPointItem>(d2)));
            panel.Setup(p => p.GetChildren<IOpsSlotSocket>()).Returns(new List<IOpsSlotSocket>
            {
                CableLoop(OpsSlotSocketConnectionType.Cable, traced, d1, base1, d2),
                CableLoop(OpsSlotSocketConnectionType.Cable, traced, d1, d2, d3),
                CableLoop(OpsSlotSocketConnectionType.Radio, traced, d3),
            });
            net.Add(panel);

            var check = OpsNet.Run(new OpsRootCheck(net.Net.Object, Mock.Of<IEmptyTraceCanalCreatorService>()), "Ops04Check");

            Assert.Equal(1, check.CountSuccObject);
            var error = Assert.Single(check.ErrorList);
            // The error holds the unreached device first, then the panel.
            Assert.Equal(new IAcadObject[] { d3, panel.Object }, error.ErrorObject);
            Assert.Contains("И3", error.ErrorMsg);
            Assert.Contains("ППК-1", error.ErrorMsg);
        }

        private static IOpsDevice Titled(string name)
        {
            var device = OpsNet.Of<IOpsDevice>();
            device.SetupGet(d => d.TitleName).Returns(name);
            return device.Object;
        }

        private static T Point<T>(IOpsDevice device, params IItem[] children) where T : class, IPointItem
        {
            var items = new Mock<IItemCollection<IItem>>();
            // A new enumerator is made on each call, so the tree can be walked more than once.
            items.Setup(c => c.GetEnumerator()).Returns(() => ((IEnumerable<IItem>)children).GetEnumerator());
            var point = new Mock<T>();
            point.SetupGet(p => p.MainObject).Returns(device);
            point.SetupGet(p => p.Children).Returns(items.Object);
            return point.Object;
        }

        private static IOpsSlotSocket CableLoop(OpsSlotSocketConnectionType type, IBusMainPointItem traces, params IOpsDevice[] devices)
        {
            var bus = new Mock<IOpsBusNet>();
            bus.SetupGet(b => b.RootItem).Returns(traces);
            var loop = OpsNet.Of<IOpsSlotSocket>();
            loop.SetupGet(s => s.IsSlotMaster).Returns(true);
            loop.SetupGet(s => s.ConnectionType).Returns(type);
            loop.SetupGet(s => s.BusNet).Returns(bus.Object);
            // SlaveList gets a single entry wrapping null; the devices are given separately by
            // GetSlaveDevicesByNumberDeep(true).
            loop.SetupGet(s => s.SlaveList).Returns(new List<AcadObjectRef> { new AcadObjectRef(null) });
            loop.Setup(s => s.GetSlaveDevicesByNumberDeep(true)).Returns(devices.ToList());
            return loop.Object;
        }

        /// <summary>
        /// The marking is what the connection messages name the loop by.
        /// </summary>
        private static IOpsSlotSocket Master(string marking, OpsSlotSocketConnectionType type)
        {
            var master = OpsNet.Of<IOpsSlotSocket>();
            master.SetupGet(s => s.Marking).Returns(marking);
            master.SetupGet(s => s.ConnectionType).Returns(type);
            return master.Object;
        }

        /// <summary>
        /// Each device has one cable socket whose Master is the given loop, or null when
        /// unconnected. The object that net.Add returns is what the tests compare with ErrorObject.
        /// </summary>
        private static T Device<T>(OpsNet net, string label, IOpsSlotSocket master, bool autonomous = false) where T : class, IOpsDevice
        {
            var device = OpsNet.Of<T>();
            device.SetupGet(d => d.Label).Returns(label);
            device.Setup(d => d.GetAutonomousMode()).Returns(autonomous);
            var socket = OpsNet.Of<IOpsSlotSocket>();
            socket.SetupGet(s => s.Master).Returns(master);
            // The device's own socket is always cable, which is why a radio master gives a
            // mismatch.
            socket.SetupGet(s => s.ConnectionType).Returns(OpsSlotSocketConnectionType.Cable);
            device.Setup(d => d.GetChildren<IOpsSlotSocket>()).Returns(new List<IOpsSlotSocket> { socket.Object });
            return net.Add(device);
        }
    }
}
