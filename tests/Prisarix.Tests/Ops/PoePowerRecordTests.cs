using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.OPS;
using Prisarix.OPS.Db.DbTables.DbDevices;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Xunit;

namespace Prisarix.Tests.Ops
{
    /// <summary>
    /// A controller's row of the PoE power report: the PoE devices on its PoE ports make its device list and its drawn
    /// power, and what its PoE budget has left is the reserve; a port's socket with no device on it draws nothing.
    /// </summary>
    public sealed class PoePowerRecordTests
    {
        [Fact]
        public void The_devices_on_the_PoE_ports_draw_from_the_budget_and_an_empty_socket_draws_nothing()
        {
            var controller = OpsNet.Of<IOpsController>();
            controller.SetupGet(c => c.Db).Returns(new DbOpsController { IsPoE = true, PoePower = 60 });
            controller.SetupGet(c => c.Label).Returns("К1");
            controller.Setup(c => c.GetChildren<IOpsSlotSocket>()).Returns(new List<IOpsSlotSocket>
            {
                Port(Socket(Device(10)), Socket(null)),
                Port(Socket(Device(12.5))),
            });

            var record = new OpsPoePowerRecord(controller.Object);

            Assert.Equal(2, record.DeviceList.Count);
            Assert.Equal(22.5, record.SumDevicesPoe);
            Assert.Equal(37.5, record.ReservedPoe);
        }

        private static IOpsSlotSocket Port(params IOpsSlotSocket[] sockets)
        {
            var port = OpsNet.Of<IOpsSlotSocket>();
            port.SetupGet(p => p.IsPoE).Returns(true);
            port.SetupGet(p => p.PoePower).Returns(30);
            port.Setup(p => p.GetSlaveSockets()).Returns(sockets.ToList());
            return port.Object;
        }

        private static IOpsSlotSocket Socket(IAcadObject device)
        {
            // a device's socket is a PoE one with the port's rating, as the catalogue gives it
            var socket = OpsNet.Of<IOpsSlotSocket>();
            socket.SetupGet(s => s.IsPoE).Returns(true);
            socket.SetupGet(s => s.PoePower).Returns(30);
            socket.Setup(s => s.GetParent<IOpsPoeSupportDevice>()).Returns(device);
            return socket.Object;
        }

        private static IAcadObject Device(double power)
        {
            var device = OpsNet.Of<IAcadObject>();
            device.As<IOpsPoeSupportDevice>().SetupGet(d => d.IsPoE).Returns(true);
            device.As<IOpsPoeSupportDevice>().SetupGet(d => d.PoePower).Returns(power);
            device.As<IOpsPoeSupportDevice>().SetupGet(d => d.DbDeviceName).Returns("IP-камера");
            return device.Object;
        }
    }
}
