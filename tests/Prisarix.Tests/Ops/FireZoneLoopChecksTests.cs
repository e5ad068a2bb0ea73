/*
 * Places mocked fire detectors in rooms through FireZoneRooms, puts them on loops of one mocked
 * panel, and runs one named child of OpsFireCheck over that net. Each test checks which loops or
 * detectors are reported and what the messages name. Detectors placed in rooms 1 and 2 are
 * expected to fall in two different zones, which the messages list as "1, 2".
 */
using System.Collections.Generic;
using System.Linq;
using Moq;
using Prisarix.Acad;
using Prisarix.CAE.ChecksLib;
using Prisarix.Common.Nets;
using Prisarix.OPS.CheckModule;
using Prisarix.OPS.Db.Enums;
using Prisarix.OPS.GostTable;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Interfaces.OpsDeviceShells.FireAlarm;
using Prisarix.SCS;
using Xunit;
using static Prisarix.Tests.Ops.FireZoneRooms;

namespace Prisarix.Tests.Ops
{
    /// <summary>
    /// The fire alarm net checks on the detectors' loops and zones, children of OpsFireCheck: a non-address loop of a
    /// fire system holds either manual call points or detectors, and the detectors of one fire zone only (address loops
    /// are not checked); an address ring loop passes from one zone to the next only behind a short-circuit isolator, a
    /// device that allows no chain needs one before it, and an address bus (not a radial line) serves one zone; and every
    /// detector lies in a room's fire zone.
    /// </summary>
    public sealed class FireZoneLoopChecksTests
    {
        private const OpsAddressAnnunciatorTypeEnum NoAddress = OpsAddressAnnunciatorTypeEnum.NotAdsress;

        [Fact]
        public void A_non_address_loop_mixing_call_points_and_detectors_or_zones_is_an_error()
        {
            var rooms = new FireZoneRooms();
            // Both local helpers make non-address devices, so the checks see only the loop's own
            // address type.
            IOpsFirePointSensor Smoke() => Sensor(OpsFirePointSensorTypeEnum.Smoke, NoAddress);
            IOpsFirePointSensor Button() => Sensor(OpsFirePointSensorTypeEnum.Кнопка, NoAddress);
            var mixed = new[] { Smoke(), Button() };
            var zone1 = new[] { Smoke(), Smoke() };
            var zone2 = Smoke();
            var oneZone = new[] { Smoke(), Smoke() };
            var addressed = new[] { Smoke(), Button() };
            // Room 1 holds the mixed pair, zone1 and the addressed pair, so Ш1 is wrong for mixing
            // kinds of device, not zones.
            rooms.Room("1", OpsFpInstallAlgorithms.AlgorithmB, mixed.Concat(zone1).Concat(addressed).ToArray());
            rooms.Room("2", OpsFpInstallAlgorithms.AlgorithmB, zone2);
            // Room 3 holds Ш3's two detectors alone, so that loop keeps to one zone and passes.
            rooms.Room("3", OpsFpInstallAlgorithms.AlgorithmB, oneZone);
            var panel = OpsNet.Of<IControlDevice>();
            panel.SetupGet(p => p.Label).Returns("ППК-1");
            panel.Setup(p => p.GetChildren<IOpsSlotSocket>()).Returns(new List<IOpsSlotSocket>
            {
                Loop(panel.Object, "Ш1", OpsAddressTypeEnum.None, mixed),
                Loop(panel.Object, "Ш2", OpsAddressTypeEnum.None, zone1.Append(zone2).ToArray()),
                Loop(panel.Object, "Ш3", OpsAddressTypeEnum.None, oneZone),
                Loop(panel.Object, "Ш4", OpsAddressTypeEnum.Address, addressed),
            });
            // The panel is the net's only node; the loops and their devices are reached through
            // it.
            rooms.Net.SetupGet(n => n.Nodes).Returns(new INode[] { panel.Object });

            var check = OpsNet.Run(new OpsFireCheck(rooms.Net.Object), "OpsNotAddressRadialSlotSocketFireZoneCheck");

            // The count is of faulty loops, not of the sensors they report: five sensors lie in
            // two loops.
            Assert.Equal(2, check.CountErrorObject);
            Assert.Equal(2, check.ErrorList.Count);
            Assert.Equal(mixed, check.ErrorList[0].ErrorObject);
            Assert.Contains("Ш1", check.ErrorList[0].ErrorMsg);
            // All of Ш2's sensors are reported, in loop order.
            Assert.Equal(zone1.Append(zone2), check.ErrorList[1].ErrorObject);
            Assert.Contains("Ш2", check.ErrorList[1].ErrorMsg);
            Assert.Contains("1, 2", check.ErrorList[1].ErrorMsg);
        }

        [Fact]
        public void A_detector_outside_every_rooms_zone_is_an_error()
        {
            var rooms = new FireZoneRooms();
            var inside = Sensor(OpsFirePointSensorTypeEnum.Smoke, NoAddress, label: "1.1");
            var outside = Sensor(OpsFirePointSensorTypeEnum.Smoke, NoAddress, label: "1.2");
            rooms.Room("1", OpsFpInstallAlgorithms.AlgorithmA, inside);
            // Here the net's nodes are the two detectors themselves, with no panel or loop.
            rooms.Net.SetupGet(n => n.Nodes).Returns(new INode[] { (INode)inside, (INode)outside });

            var check = OpsNet.Run(new OpsFireCheck(rooms.Net.Object), "OpsNotifiersBelongToFireZoneCheck");

            Assert.Equal(1, check.CountSuccObject);
            var error = Assert.Single(check.ErrorList);
            Assert.Same(outside, Assert.Single(error.ErrorObject));
            // The detector is named in the message by its label.
            Assert.Contains("1.2", error.ErrorMsg);
        }

        [Fact]
        public void An_address_loop_passing_to_another_zone_without_an_isolator_or_a_bus_over_two_zones_is_an_error()
        {
            var rooms = new FireZoneRooms();
            IOpsFirePointSensor Smoke(string label, bool chain = true)
            {
                var sensor = Sensor(OpsFirePointSensorTypeEnum.Smoke, OpsAddressAnnunciatorTypeEnum.Adsress, label: label);
                // the system every fire detector of the add-in (OpsFireSensor) answers
                Mock.Get(sensor).SetupGet(s => s.FireSecuritySystemType).Returns(OpsNotifierSystemTypeEnum.ExternalFireAlarmSystem);
                // KzChainAllowed false marks a detector that needs an isolator before it.
                Mock.Get(sensor).SetupGet(s => s.KzChainAllowed).Returns(chain);
                // Label is read through IOpsDevice, so it is set up on that interface of the same
                // mock.
                Mock.Get(sensor).As<IOpsDevice>().SetupGet(s => s.Label).Returns(label);
                return sensor;
            }
            var ring = new IOpsDevice[] { Smoke("1.1"), Smoke("1.2"), Smoke("2.1") };
            // The isolator stands between the zone 1 and zone 2 detectors, so this ring passes.
            var isolated = new IOpsDevice[] { Smoke("1.3"), OpsNet.Of<IOpsShortCircuitProtectionDevice>().Object, Smoke("2.2") };
            var bus = new IOpsDevice[] { Smoke("1.4"), Smoke("2.3") };
            // A lone detector that allows no chain, with no isolator ahead of it on the loop.
            var unprotected = new IOpsDevice[] { Smoke("1.5", chain: false) };
            var radial = new IOpsDevice[] { Smoke("1.6"), Smoke("2.4") };
            // Room 1 takes the first detector of each loop and room 2 the last, so every loop with
            // more than one device crosses zones.
            rooms.Room("1", OpsFpInstallAlgorithms.AlgorithmB, new[] { ring[0], ring[1], isolated[0], bus[0], unprotected[0], radial[0] }.Cast<IOpsFirePointSensor>().ToArray());
            rooms.Room("2", OpsFpInstallAlgorithms.AlgorithmB, new[] { ring[2], isolated[2], bus[1], radial[1] }.Cast<IOpsFirePointSensor>().ToArray());
            var panel = OpsNet.Of<IControlDevice>();
            panel.SetupGet(p => p.Label).Returns("ППК-1");
            panel.Setup(p => p.GetChildren<IOpsSlotSocket>()).Returns(new List<IOpsSlotSocket>
            {
                AddressLoop(panel.Object, "Ш1", OpsTrainTopologyTypeEnum.Ring, ring),
                AddressLoop(panel.Object, "Ш2", OpsTrainTopologyTypeEnum.Ring, isolated),
                AddressLoop(panel.Object, "Ш3", OpsTrainTopologyTypeEnum.Bus, bus),
                AddressLoop(panel.Object, "Ш4", OpsTrainTopologyTypeEnum.Ring, unprotected),
                AddressLoop(panel.Object, "Ш5", OpsTrainTopologyTypeEnum.Bus, radial, OpsSlotSocketConnectionType.Radial),
            });
            rooms.Net.SetupGet(n => n.Nodes).Returns(new INode[] { panel.Object });

            var check = OpsNet.Run(new OpsFireCheck(rooms.Net.Object), "OpsAddressSlotSocketFireZoneCheck");

            Assert.Equal(3, check.CountErrorObject);
            // Each message is matched to the one loop name it contains, so the errors must come in
            // the order Ш1, Ш3, Ш4.
            Assert.Equal(new[] { "Ш1", "Ш3", "Ш4" }, check.ErrorList.Select(error => new[] { "Ш1", "Ш3", "Ш4" }.Single(error.ErrorMsg.Contains)));
            // The ring error falls on 2.1, the first detector after the zone changes, not on the
            // whole loop.
            Assert.Same(ring[2], check.ErrorList[0].ErrorObject.Single());
            Assert.Contains("2.1", check.ErrorList[0].ErrorMsg);
            // The bus error names both zones it spans.
            Assert.Contains("1, 2", check.ErrorList[1].ErrorMsg);
            Assert.Same(unprotected[0], check.ErrorList[2].ErrorObject.Single());
        }

        private static IOpsSlotSocket AddressLoop(IControlDevice panel, string name, OpsTrainTopologyTypeEnum topology, IOpsDevice[] devices,
            OpsSlotSocketConnectionType connection = OpsSlotSocketConnectionType.Cable)
        {
            var loop = OpsNet.Of<IOpsSlotSocket>();
            loop.SetupGet(s => s.IsSlotMaster).Returns(true);
            loop.SetupGet(s => s.Name).Returns(name);
            // Every loop built here is of the AddressSensor address type; only topology and
            // connection vary.
            loop.SetupGet(s => s.AddressType).Returns(OpsAddressTypeEnum.AddressSensor);
            loop.SetupGet(s => s.BusSlotType).Returns(topology);
            loop.SetupGet(s => s.ConnectionType).Returns(connection);
            loop.SetupGet(s => s.ParentObject).Returns(panel);
            loop.Setup(s => s.GetSlaveDevicesByNumberDeep(true)).Returns(devices.ToList());
            return loop.Object;
        }

        private static IOpsSlotSocket Loop(IControlDevice panel, string name, OpsAddressTypeEnum address, IOpsFirePointSensor[] sensors)
        {
            var fire = OpsNet.Of<IOpsDeviceWithKzProtection>();
            fire.SetupGet(d => d.FireSecuritySystemType).Returns(OpsNotifierSystemTypeEnum.Fire);
            var loop = OpsNet.Of<IOpsSlotSocket>();
            loop.SetupGet(s => s.IsSlotMaster).Returns(true);
            loop.SetupGet(s => s.Name).Returns(name);
            loop.SetupGet(s => s.AddressType).Returns(address);
            loop.SetupGet(s => s.ParentObject).Returns(panel);
            // Each loop also carries a device of the Fire system type, yet the reported objects
            // are expected to be the sensors alone.
            loop.Setup(s => s.GetSlaveDevicesByNumberDeep(true)).Returns(sensors.Cast<IOpsDevice>().Append(fire.Object).ToList());
            return loop.Object;
        }
    }
}
