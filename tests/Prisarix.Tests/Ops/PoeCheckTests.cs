/*
 * Gives one PoE controller, with a budget of 25, three ports and their devices, then runs the PoE
 * check of the root check and reads its counts and messages. Port places each device behind a
 * slave socket whose PoE-supporting parent is that device, the path from a port to its load.
 */
using System.Collections.Generic;
using System.Linq;
using Moq;
using Prisarix.Acad;
using Prisarix.ObjectLib.WireCommon.Traces.Trace;
using Prisarix.OPS.CheckModule;
using Prisarix.OPS.Db.DbTables.DbDevices;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Xunit;

namespace Prisarix.Tests.Ops
{
    /// <summary>
    /// The PoE check of the OPS root check's electric group: the PoE devices on a controller's PoE port draw no more than
    /// the port gives (devices without PoE and ports without PoE are not counted), and the devices on all its PoE ports
    /// no more than a PoE controller's budget.
    /// </summary>
    public sealed class PoeCheckTests
    {
        [Fact]
        public void A_port_over_its_power_and_a_controller_over_its_budget_are_errors()
        {
            var net = new OpsNet();
            var controller = OpsNet.Of<IOpsController>();
            controller.SetupGet(c => c.Db).Returns(new DbOpsController { IsPoE = true, PoePower = 25 });
            controller.SetupGet(c => c.Label).Returns("К1");
            controller.Setup(c => c.GetChildren<IOpsSlotSocket>()).Returns(new List<IOpsSlotSocket>
            {
                Port("П1", poe: true, 15, Device(10, true), Device(5, true), Device(50, false)),
                Port("П2", poe: true, 15, Device(10, true), Device(5.5, true)),
                Port("П3", poe: false, 0, Device(100, true)),
            });
            net.Add(controller);

            var check = OpsNet.Run(new OpsRootCheck(net.Net.Object, Mock.Of<IEmptyTraceCanalCreatorService>()), "OpsPoeCheck");

            // One pass (П1) and two errors: П2, and the controller, whose PoE ports draw 15 + 15.5
            // = 30.5 against its budget of 25.
            Assert.Equal(1, check.CountSuccObject);
            Assert.Equal(2, check.CountErrorObject);
            // Both errors are reported on the controller.
            Assert.All(check.ErrorList, error => Assert.Same(controller.Object, error.ErrorObject.Single()));
            Assert.Contains("К1 : П2", check.ErrorList[0].ErrorMsg);
            // Replacing the comma lets 30.5 match under either decimal separator.
            Assert.Contains("30.5", check.ErrorList[1].ErrorMsg.Replace(',', '.'));
            Assert.Contains("25", check.ErrorList[1].ErrorMsg);
        }

        private static IOpsSlotSocket Port(string name, bool poe, double power, params IAcadObject[] devices)
        {
            var port = OpsNet.Of<IOpsSlotSocket>();
            port.SetupGet(p => p.TitleName).Returns(name);
            port.SetupGet(p => p.IsPoE).Returns(poe);
            port.SetupGet(p => p.PoePower).Returns(power);
            port.Setup(p => p.GetSlaveSockets()).Returns(devices.Select(device =>
            {
                var slot = OpsNet.Of<IOpsSlotSocket>();
                slot.Setup(s => s.GetParent<IOpsPoeSupportDevice>()).Returns(device);
                return slot.Object;
            }).ToList());
            return port.Object;
        }

        private static IAcadObject Device(double power, bool poe)
        {
            var device = OpsNet.Of<IAcadObject>();
            device.As<IOpsPoeSupportDevice>().SetupGet(d => d.IsPoE).Returns(poe);
            device.As<IOpsPoeSupportDevice>().SetupGet(d => d.PoePower).Returns(power);
            return device.Object;
        }
    }
}
