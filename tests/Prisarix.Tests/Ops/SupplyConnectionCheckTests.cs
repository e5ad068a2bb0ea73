/*
 * Builds an OpsNet of mocked objects and runs the root check through OpsNet.Run, which is given
 * the name "OpsSupplyCheck", then reads the counts and error list of the check it returns. Device
 * makes a point sensor with at most one input slot. Input makes a slave slot whose Master is a
 * slot built by Output. So each device's supply is decided by its battery flag, its PoE flag, the
 * input's link type and current kind, and the master's voltage and PoE flag. A controller and a
 * panel with three direct current outputs are added to the same net.
 */
using System.Collections.Generic;
using System.Linq;
using Moq;
using Prisarix.Acad;
using Prisarix.Data;
using Prisarix.ObjectLib.WireCommon.Traces.Trace;
using Prisarix.OPS.CheckModule;
using Prisarix.OPS.Db.Enums;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Interfaces.OpsDeviceShells.FireAlarm;
using Prisarix.OPS.Interfaces.OpsSubjectArea;
using Xunit;

namespace Prisarix.Tests.Ops
{
    /// <summary>
    /// The power connection check of the OPS root check's electric group: a device that draws current is powered by its
    /// own battery, a power cable (an alternating current input joined to a master), a loop whose master gives a voltage,
    /// or PoE from a PoE port (a PoE device only); controllers are not checked; and a direct current output of a panel
    /// that feeds devices has its current set.
    /// </summary>
    public sealed class SupplyConnectionCheckTests
    {
        [Fact]
        public void A_device_with_no_battery_cable_live_loop_or_PoE_port_and_an_output_without_current_are_errors()
        {
            var net = new OpsNet();
            // И1 has a battery and no input at all, and it passes.
            Device(net, "И1", battery: true);
            // The master of this alternating current input has zero voltage, yet the device
            // passes, because the power cable alone is enough.
            Device(net, "И2", input: Input(OpsLinkTypeEnum.Current, ElLinkTypeEnum.Alternative, Output()));
            // Of the two loop inputs, the one whose master gives 24 V passes and the one whose
            // master gives 0 V is an error.
            Device(net, "И3", input: Input(OpsLinkTypeEnum.Loop, ElLinkTypeEnum.Direct, Output(voltage: 24)));
            var dead = Device(net, "И4", input: Input(OpsLinkTypeEnum.Loop, ElLinkTypeEnum.Direct, Output(voltage: 0)));
            // The PoE device on a PoE port passes even though the port's voltage is 0.
            Device(net, "К1", poe: true, input: Input(OpsLinkTypeEnum.Loop, ElLinkTypeEnum.Direct, Output(poe: true)));
            // The port gives PoE, but this device is not a PoE device, so it is an error.
            var noPoe = Device(net, "К2", poe: false, input: Input(OpsLinkTypeEnum.RS485, ElLinkTypeEnum.Direct, Output(poe: true)));
            var controller = OpsNet.Of<IOpsController>();
            // The controller is counted neither as a success nor as an error: the totals of 4 and
            // 3 include only the six devices and the panel.
            net.Add(controller.As<ICurrentProvider>());
            var panel = OpsNet.Of<IControlDevice>();
            // This output of the panel feeds a device but has zero current, so the panel becomes
            // an error.
            var fed = Output(current: 0, link: OpsLinkTypeEnum.Current, owner: panel.Object, feeds: true);
            // The second output has zero current but feeds nothing, and the third feeds a device
            // with 0.5. Neither is an error, and the panel is still counted only once.
            panel.Setup(p => p.GetChildren<IOpsSlotSocket>()).Returns(new List<IOpsSlotSocket>
            {
                fed, Output(current: 0, link: OpsLinkTypeEnum.Current, owner: panel.Object), Output(current: 0.5, link: OpsLinkTypeEnum.Current, owner: panel.Object, feeds: true),
            });
            net.Add(panel);

            var check = OpsNet.Run(new OpsRootCheck(net.Net.Object, Mock.Of<IEmptyTraceCanalCreatorService>()), "OpsSupplyCheck");

            // The successes are И1, И2, И3 and К1. The errors are И4, К2 and the panel.
            Assert.Equal(4, check.CountSuccObject);
            Assert.Equal(3, check.CountErrorObject);
            // The errors are expected in the order their objects were added to the net, and the
            // panel itself, not its output, is the error object.
            Assert.Equal(new IAcadObject[] { dead, noPoe, panel.Object }, check.ErrorList.Select(error => error.ErrorObject.Single()));
            // Every output is titled О1, so the panel's message names the output that has no
            // current.
            Assert.Contains("О1", check.ErrorList[2].ErrorMsg);
        }

        /// <summary>
        /// Each device is a point sensor mock that also implements IOpsPoeSupportDevice. With no
        /// input, it gets an empty list of slot children.
        /// </summary>
        private static IAcadObject Device(OpsNet net, string name, bool battery = false, bool poe = false, IOpsSlotSocket input = null)
        {
            var device = OpsNet.Of<IOpsFirePointSensor>();
            device.SetupGet(d => d.TitleName).Returns(name);
            device.SetupGet(d => d.IsBatterySupply).Returns(battery);
            device.As<IOpsPoeSupportDevice>().SetupGet(d => d.IsPoE).Returns(poe);
            device.Setup(d => d.GetChildren<IOpsSlotSocket>()).Returns(input == null ? new List<IOpsSlotSocket>() : new List<IOpsSlotSocket> { input });
            net.Add(device.As<ICurrentProvider>());
            return device.Object;
        }

        /// <summary>
        /// DbRef is given a non-null object, and kind sets whether the input takes alternating or
        /// direct current.
        /// </summary>
        private static IOpsSlotSocket Input(OpsLinkTypeEnum link, ElLinkTypeEnum kind, IOpsSlotSocket master)
        {
            var input = OpsNet.Of<IOpsSlotSocket>();
            input.SetupGet(s => s.IsSlotSlave).Returns(true);
            input.SetupGet(s => s.DbRef).Returns(Mock.Of<IDbObject>());
            input.SetupGet(s => s.LinkType).Returns(link);
            input.SetupGet(s => s.ElLinkType).Returns(kind);
            input.SetupGet(s => s.Master).Returns(master);
            return input.Object;
        }

        /// <summary>
        /// Every output is a master slot of direct current titled О1. With feeds set,
        /// GetSlaveDevicesByNumberDeep(true) returns one device; otherwise it returns an empty
        /// list.
        /// </summary>
        private static IOpsSlotSocket Output(double voltage = 0, bool poe = false, double current = 0, OpsLinkTypeEnum link = OpsLinkTypeEnum.Loop,
            IAcadObject owner = null, bool feeds = false)
        {
            var output = OpsNet.Of<IOpsSlotSocket>();
            output.SetupGet(s => s.IsSlotMaster).Returns(true);
            output.SetupGet(s => s.Voltage).Returns(voltage);
            output.SetupGet(s => s.IsPoE).Returns(poe);
            output.SetupGet(s => s.Current).Returns(current);
            output.SetupGet(s => s.LinkType).Returns(link);
            output.SetupGet(s => s.ElLinkType).Returns(ElLinkTypeEnum.Direct);
            output.SetupGet(s => s.TitleName).Returns("О1");
            output.SetupGet(s => s.MainOwner).Returns(owner);
            output.Setup(s => s.GetSlaveDevicesByNumberDeep(true)).Returns(feeds ? new List<IOpsDevice> { OpsNet.Of<IOpsDevice>().Object } : new List<IOpsDevice>());
            return output.Object;
        }
    }
}
