using System.Collections.Generic;
using System.Linq;
using Moq;
using Prisarix.Acad;
using Prisarix.ObjectLib.WireCommon.Traces.Trace;
using Prisarix.OPS.CheckModule;
using Prisarix.OPS.Db.Enums;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.SCS;
using Xunit;

namespace Prisarix.Tests.Ops
{
    /// <summary>
    /// The address loop filling check of the OPS root check: every master loop of a master device that is an addressable
    /// loop (AdIP) is one result, an error when its devices take more addresses than it has; loops of other kinds, slave
    /// sockets and devices that are no masters are not counted.
    /// </summary>
    public sealed class AddressCountCheckTests
    {
        [Fact]
        public void An_overfilled_addressable_loop_is_an_error_and_other_loops_are_not_counted()
        {
            var net = new OpsNet();
            var full = Loop("ШС1", OpsLinkTypeEnum.AdIP, overdraw: true);
            var panel = Device(master: true, full, Loop("ШС2", OpsLinkTypeEnum.AdIP, overdraw: false),
                Loop("ШС3", OpsLinkTypeEnum.Loop, overdraw: true), Loop("Вход", OpsLinkTypeEnum.AdIP, overdraw: true, master: false));
            net.Add(panel);
            net.Add(Device(master: false, Loop("ШС4", OpsLinkTypeEnum.AdIP, overdraw: true)));

            var check = OpsNet.Run(new OpsRootCheck(net.Net.Object, Mock.Of<IEmptyTraceCanalCreatorService>()), "OpsAddressCountCheck");

            Assert.Equal(1, check.CountSuccObject);
            Assert.Equal(1, check.CountErrorObject);
            var error = Assert.Single(check.ErrorList);
            Assert.Same(full, error.ErrorObject.Single());
            Assert.Contains("ШС1", error.ErrorMsg);
        }

        private static Mock<IBusDevice> Device(bool master, params IOpsSlotSocket[] loops)
        {
            var device = OpsNet.Of<IBusDevice>();
            device.SetupGet(d => d.IsMasterDevice).Returns(master);
            device.Setup(d => d.GetChildren<IOpsSlotSocket>()).Returns(loops.ToList());
            return device;
        }

        private static IOpsSlotSocket Loop(string name, OpsLinkTypeEnum link, bool overdraw, bool master = true)
        {
            var loop = OpsNet.Of<IOpsSlotSocket>();
            loop.As<IAcadNode>();
            loop.SetupGet(l => l.TreeText).Returns(name);
            loop.SetupGet(l => l.LinkType).Returns(link);
            loop.SetupGet(l => l.IsSlotMaster).Returns(master);
            loop.SetupGet(l => l.IsAddressCountOverdraw).Returns(overdraw);
            return loop.Object;
        }
    }
}
