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
    /// are not checked); and every detector lies in a room's fire zone.
    /// </summary>
    public sealed class FireZoneLoopChecksTests
    {
        private const OpsAddressAnnunciatorTypeEnum NoAddress = OpsAddressAnnunciatorTypeEnum.NotAdsress;

        [Fact]
        public void A_non_address_loop_mixing_call_points_and_detectors_or_zones_is_an_error()
        {
            var rooms = new FireZoneRooms();
            IOpsFirePointSensor Smoke() => Sensor(OpsFirePointSensorTypeEnum.Smoke, NoAddress);
            IOpsFirePointSensor Button() => Sensor(OpsFirePointSensorTypeEnum.Кнопка, NoAddress);
            var mixed = new[] { Smoke(), Button() };
            var zone1 = new[] { Smoke(), Smoke() };
            var zone2 = Smoke();
            var oneZone = new[] { Smoke(), Smoke() };
            var addressed = new[] { Smoke(), Button() };
            rooms.Room("1", OpsFpInstallAlgorithms.AlgorithmB, mixed.Concat(zone1).Concat(addressed).ToArray());
            rooms.Room("2", OpsFpInstallAlgorithms.AlgorithmB, zone2);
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
            rooms.Net.SetupGet(n => n.Nodes).Returns(new INode[] { panel.Object });

            var check = OpsNet.Run(new OpsFireCheck(rooms.Net.Object), "OpsNotAddressRadialSlotSocketFireZoneCheck");

            Assert.Equal(2, check.CountErrorObject);
            Assert.Equal(2, check.ErrorList.Count);
            Assert.Equal(mixed, check.ErrorList[0].ErrorObject);
            Assert.Contains("Ш1", check.ErrorList[0].ErrorMsg);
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
            rooms.Net.SetupGet(n => n.Nodes).Returns(new INode[] { (INode)inside, (INode)outside });

            var check = OpsNet.Run(new OpsFireCheck(rooms.Net.Object), "OpsNotifiersBelongToFireZoneCheck");

            Assert.Equal(1, check.CountSuccObject);
            var error = Assert.Single(check.ErrorList);
            Assert.Same(outside, Assert.Single(error.ErrorObject));
            Assert.Contains("1.2", error.ErrorMsg);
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
            loop.Setup(s => s.GetSlaveDevicesByNumberDeep(true)).Returns(sensors.Cast<IOpsDevice>().Append(fire.Object).ToList());
            return loop.Object;
        }
    }
}
