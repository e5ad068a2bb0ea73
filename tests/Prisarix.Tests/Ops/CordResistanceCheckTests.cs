using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Moq;
using Prisarix.Acad;
using Prisarix.Acad.Net;
using Prisarix.ObjectLib.WireCommon.Db.DbWires;
using Prisarix.ObjectLib.WireCommon.Traces.Trace;
using Prisarix.OPS.CheckModule;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.Platform.Platform;
using Prisarix.SCS;
using Prisarix.Tests.Scs;
using Xunit;

namespace Prisarix.Tests.Ops
{
    /// <summary>
    /// The cable resistance check of the OPS root check: a panel's loop with devices laid with a copper catalogue cable needs
    /// the cable's resistance; a copper cable without it is an error against the panel, an optical one is not checked.
    /// A catalogue cable's mark asks the platform's container for the product, so the test sets the container (as the SCS
    /// admissibility test does) and runs in that test's collection, alone.
    /// </summary>
    [Collection(nameof(AdmissibilityCheckTests))]
    public sealed class CordResistanceCheckTests
    {
        private static readonly FieldInfo ContainerField =
            typeof(CwPlatform).GetField("_container", BindingFlags.Static | BindingFlags.NonPublic)!;

        [Fact]
        public void A_copper_loop_cable_without_its_resistance_is_an_error_and_an_optical_one_is_not_checked()
        {
            var net = new OpsNet();
            var database = new Mock<IModelDatabase>();
            net.Net.SetupGet(n => n.DatabaseObjects).Returns(database.Object);
            ScsCord Cable(int dbId, DbWireCategory category, double resistance)
            {
                var wire = new ElWire { DbId = dbId, WireMark = new ElWireMark { WireCategory = category }, Zr = resistance };
                database.Setup(d => d.GetDataObject(typeof(ElWire), dbId)).Returns(Mock.Of<Prisarix.Data.IDataObject>(o => o.Object == wire));
                return new ScsCord(net.Net.Object) { DbId = dbId };
            }

            // a cord finds its record through the table of the cable kind's empty object, as in the program
            var emptyWire = ElWire.EmptyObjRef;
            new ElWire().SetEmptyObject(new ElWire());
            var saved = ContainerField.GetValue(null);
            ContainerField.SetValue(null, new Mock<IContainer> { DefaultValue = DefaultValue.Mock }.Object);
            try
            {
                var panel = OpsNet.Of<IControlDevice>();
                panel.SetupGet(p => p.IsMasterDevice).Returns(true);
                panel.SetupGet(p => p.TitleName).Returns("ППК-1");
                panel.Setup(p => p.GetChildren<IOpsSlotSocket>()).Returns(new List<IOpsSlotSocket>
                {
                    Loop("Ш1", Cable(1, DbWireCategory.PAIR, 0)),
                    Loop("Ш2", Cable(2, DbWireCategory.PAIR, 0.5)),
                    Loop("Ш3", Cable(3, DbWireCategory.OPTIC, 0)),
                });
                net.Add(panel);

                var check = OpsNet.Run(new OpsRootCheck(net.Net.Object, Mock.Of<IEmptyTraceCanalCreatorService>()), "OpsCordResistanceCheck");

                Assert.Equal(1, check.CountSuccObject);
                Assert.Equal(1, check.CountErrorObject);
                var error = Assert.Single(check.ErrorList);
                Assert.Same(panel.Object, error.ErrorObject.Single());
                Assert.Contains("Ш1", error.ErrorMsg);
            }
            finally
            {
                ContainerField.SetValue(null, saved);
                new ElWire().SetEmptyObject(emptyWire);
            }
        }

        private static IOpsSlotSocket Loop(string name, ScsCord cable)
        {
            var loop = OpsNet.Of<IOpsSlotSocket>();
            loop.SetupGet(s => s.IsSlotMaster).Returns(true);
            loop.SetupGet(s => s.TitleName).Returns(name);
            loop.SetupGet(s => s.UsingCord).Returns(cable);
            loop.SetupGet(s => s.SlaveList).Returns(new List<AcadObjectRef> { new AcadObjectRef(null) });
            return loop.Object;
        }
    }
}
