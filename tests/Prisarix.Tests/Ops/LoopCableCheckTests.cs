/*
 * Builds one panel and one distribution box over mocked OPS objects, runs the cable check of the
 * root check on them, and reads its counts and errors. The panel's four loops cover each case. Ш1
 * is a cable-line loop with devices and no cable, so it is an error. Ш2 is the same loop with a
 * cable, so it passes. Ш3 has no devices and Ш4 has another connection type, so neither is
 * counted. The box's groups Г1 and Г2 repeat this for contact groups, which get no cable here, so
 * only Г1 with devices fails.
 */
using System.Collections.Generic;
using System.Linq;
using Moq;
using Prisarix.Acad;
using Prisarix.ObjectLib.WireCommon.Traces.Trace;
using Prisarix.OPS.CheckModule;
using Prisarix.OPS.Db.Enums;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Interfaces.OpsDeviceShells.BoxStuff;
using Prisarix.SCS;
using Xunit;

namespace Prisarix.Tests.Ops
{
    /// <summary>
    /// The cable check of the OPS root check (Ops03): a loop of a panel laid as a cable line (KS) that has devices has a
    /// catalogue cable set, and so has each contact group of a distribution box that has devices; other loops and empty
    /// ones are not checked.
    /// </summary>
    public sealed class LoopCableCheckTests
    {
        [Fact]
        public void A_cable_line_loop_or_a_box_contact_group_with_devices_but_no_cable_is_an_error()
        {
            var net = new OpsNet();
            var panel = OpsNet.Of<IControlDevice>();
            panel.SetupGet(p => p.IsMasterDevice).Returns(true);
            panel.SetupGet(p => p.TitleName).Returns("ППК-1");
            // A cord with a catalogue id, handed to Ш2 only, which makes Ш2 the one loop that
            // passes.
            var cable = new ScsCord(net.Net.Object) { DbId = 5 };
            panel.Setup(p => p.GetChildren<IOpsSlotSocket>()).Returns(new List<IOpsSlotSocket>
            {
                Loop("Ш1", OpsSlotSocketConnectionType.KS, null, devices: true),
                Loop("Ш2", OpsSlotSocketConnectionType.KS, cable, devices: true),
                Loop("Ш3", OpsSlotSocketConnectionType.KS, null, devices: false),
                Loop("Ш4", OpsSlotSocketConnectionType.Cable, null, devices: true),
            });
            net.Add(panel);
            var box = OpsNet.Of<IOpsBusBox>();
            box.SetupGet(b => b.TitleName).Returns("КР-1");
            box.Setup(b => b.GetChildren<IOpsBoxContactGroup>()).Returns(new List<IOpsBoxContactGroup>
            {
                Group("Г1", devices: true), Group("Г2", devices: false),
            });
            net.Add(box);

            var check = OpsNet.Run(new OpsRootCheck(net.Net.Object, Mock.Of<IEmptyTraceCanalCreatorService>()), "Ops03Check");

            // One pass (Ш2) and two errors (Ш1, Г1); Ш3, Ш4 and Г2 appear in neither count.
            Assert.Equal(1, check.CountSuccObject);
            Assert.Equal(2, check.CountErrorObject);
            // Each error is reported on the owning panel or box, not on the loop or group. The
            // panel's error comes first, in the order the two were added to the net.
            Assert.Equal(new IAcadObject[] { panel.Object, box.Object }, check.ErrorList.Select(error => error.ErrorObject.Single()));
            // The message quotes both the loop's title name and its owner's.
            Assert.Contains("'Ш1'", check.ErrorList[0].ErrorMsg);
            Assert.Contains("'ППК-1'", check.ErrorList[0].ErrorMsg);
            Assert.Contains("'Г1'", check.ErrorList[1].ErrorMsg);
            Assert.Contains("'КР-1'", check.ErrorList[1].ErrorMsg);
        }

        /// <summary>
        /// One entry is enough to make a loop or group count as having devices; the empty list is
        /// one without.
        /// </summary>
        private static List<AcadObjectRef> Slaves(bool devices) =>
            devices ? new List<AcadObjectRef> { new AcadObjectRef(null) } : new List<AcadObjectRef>();

        private static IOpsSlotSocket Loop(string name, OpsSlotSocketConnectionType type, ScsCord cable, bool devices)
        {
            var loop = OpsNet.Of<IOpsSlotSocket>();
            loop.SetupGet(s => s.IsSlotMaster).Returns(true);
            loop.SetupGet(s => s.TitleName).Returns(name);
            loop.SetupGet(s => s.ConnectionType).Returns(type);
            loop.SetupGet(s => s.UsingCord).Returns(cable);
            loop.SetupGet(s => s.SlaveList).Returns(Slaves(devices));
            return loop.Object;
        }

        private static IOpsBoxContactGroup Group(string name, bool devices)
        {
            var group = OpsNet.Of<IOpsBoxContactGroup>();
            group.SetupGet(g => g.TitleName).Returns(name);
            group.SetupGet(g => g.SlaveList).Returns(Slaves(devices));
            return group.Object;
        }
    }
}
