using System.Collections.Generic;
using System.Linq;
using Moq;
using Prisarix.Acad;
using Prisarix.Data;
using Prisarix.ObjectLib.WireCommon.Traces.Trace;
using Prisarix.OPS.CheckModule;
using Prisarix.OPS.Db.Enums;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Xunit;

namespace Prisarix.Tests.Ops
{
    /// <summary>
    /// The loop current check of the OPS root check's electric group: a loop of a power or control device that has
    /// devices and a catalogue record takes no more alarm current than its maximum, and a relay output (load resistance)
    /// gives no less current and voltage than the loop that switches it asks (each shortfall its own error against the
    /// device of the loop).
    /// </summary>
    public sealed class LoopCurrentCheckTests
    {
        [Fact]
        public void An_overloaded_loop_and_a_relay_output_weaker_than_its_master_loop_are_errors()
        {
            var net = new OpsNet();
            var supply = OpsNet.Of<ICurrentControlDevice>();
            var weakMaster = Loop(supply.Object, "М1", current: 400, alarm: 0, voltage: 12);
            var strongMaster = Loop(supply.Object, "М2", current: 1000, alarm: 0, voltage: 24);
            supply.Setup(s => s.GetChildren<IOpsSlotSocket>()).Returns(new List<IOpsSlotSocket>
            {
                Loop(supply.Object, "Ш1", current: 500, alarm: 500),
                Loop(supply.Object, "Ш2", current: 300, alarm: 400.5),
                Loop(supply.Object, "Ш3", current: 300, alarm: 400, slaves: false),
                Loop(supply.Object, "Ш4", current: 300, alarm: 400, record: false),
                Loop(supply.Object, "Р1", current: 500, alarm: 100, voltage: 12, master: strongMaster),
                Loop(supply.Object, "Р2", current: 500, alarm: 100, voltage: 24, master: weakMaster),
            });
            net.Add(supply);

            var check = OpsNet.Run(new OpsRootCheck(net.Net.Object, Mock.Of<IEmptyTraceCanalCreatorService>()), "OpsBusCurrentCheck");

            Assert.Equal(2, check.CountSuccObject);
            Assert.Equal(3, check.CountErrorObject);
            Assert.Equal(new[] { "Ш2", "Р1", "Р1" }, check.ErrorList.Select(error => error.ErrorMsg.Split(':')[0]));
            Assert.All(check.ErrorList, error => Assert.Same(supply.Object, error.ErrorObject.Single()));
        }

        private static IOpsSlotSocket Loop(IAcadObject device, string name, double current, double alarm, double voltage = 0,
            IOpsSlotSocket master = null, bool slaves = true, bool record = true)
        {
            var loop = OpsNet.Of<IOpsSlotSocket>();
            loop.SetupGet(s => s.TitleName).Returns(name);
            loop.SetupGet(s => s.MainOwner).Returns(device);
            loop.SetupGet(s => s.Current).Returns(current);
            loop.SetupGet(s => s.Ialarm).Returns(alarm);
            loop.SetupGet(s => s.Voltage).Returns(voltage);
            loop.SetupGet(s => s.Master).Returns(master);
            loop.SetupGet(s => s.ElLinkType).Returns(master == null ? ElLinkTypeEnum.Direct : ElLinkTypeEnum.LoadResistance);
            loop.SetupGet(s => s.DbRef).Returns(record ? Mock.Of<IDbObject>() : null);
            loop.SetupGet(s => s.SlaveList).Returns(slaves ? new List<AcadObjectRef> { new AcadObjectRef(null) } : new List<AcadObjectRef>());
            return loop.Object;
        }
    }
}
