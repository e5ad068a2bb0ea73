using System.Collections.Generic;
using Prisarix.ObjectLib.WireCommon.ScsPanel.Panel;
using Prisarix.OPS.Db.Enums;
using Prisarix.OPS.Extensions;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Xunit;

namespace Prisarix.Tests.Ops
{
    /// <summary>
    /// The sockets of a link type on a device (OpsBusDeviceExtension.GetSocketByType, which the train table report
    /// reads a controller's bus slots from, one table part a slot): a socket on the device's panel is one socket.
    /// </summary>
    public sealed class BusDeviceSocketsTests
    {
        [Fact]
        public void A_socket_on_a_panel_of_the_device_is_listed_once()
        {
            var socket = OpsNet.Of<IOpsSlotSocket>();
            socket.SetupGet(s => s.LinkType).Returns(OpsLinkTypeEnum.AdIP);
            var panel = OpsNet.Of<IScsPanel>();
            panel.Setup(p => p.GetChildren<IOpsSlotSocket>()).Returns(new List<IOpsSlotSocket> { socket.Object });
            var device = OpsNet.Of<IOpsDevice>();
            // Moq matches a call's type argument by assignability, so the narrower setup goes last.
            device.Setup(d => d.GetChildren<Prisarix.Acad.IAcadObject>()).Returns(new List<Prisarix.Acad.IAcadObject> { panel.Object });
            device.Setup(d => d.GetChildren<IScsPanel>()).Returns(new List<IScsPanel> { panel.Object });

            Assert.Same(socket.Object, Assert.Single(device.Object.GetSocketByType(OpsLinkTypeEnum.AdIP)));
        }
    }
}
