using System.Collections.Generic;
using System.Linq;
using Moq;
using Prisarix.Acad;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.CableCanal.AutoFit;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.CableCanal.DbMountSystem;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.CableCanal.DbSegment;
using Prisarix.ObjectLib.WireCommon.Db.DbWires.FireProofLines;
using Prisarix.ObjectLib.WireCommon.Traces.Trace;
using Prisarix.OPS.BusBuilder;
using Prisarix.OPS.CheckModule;
using Prisarix.OPS.Db.DbTables.DbObjects;
using Prisarix.OPS.Interfaces.OpsDeviceShells.BoxStuff;
using Prisarix.SCS;
using Xunit;

namespace Prisarix.Tests.Ops
{
    /// <summary>
    /// The fire-proof codes check of the OPS root check (its fire-proof group), while the project lays cables by fire-proof
    /// lines: each mount system of the drawing's canals (once, however many canals share it) in a fire-proof mode needs a
    /// fire-proof cable system whose carrier elements list the canal's document, and each box on such a mount system a
    /// box record of its document in that system; mount systems with the fire-proof properties off are not counted.
    /// </summary>
    public sealed class FireProofCodesCheckTests
    {
        [Fact]
        public void Canals_without_a_system_or_of_another_code_and_boxes_of_another_code_are_errors()
        {
            var system = new FireProofCableSystem();
            system.Children.Add(new DbFireProofCableTraceElementRecordKitItem { RecordNumber = "ТУ-КК" });
            system.Children.Add(new DbFireProofMountingBoxRecordKitItem { RecordNumber = "ТУ-К1" });
            var fit = Mount("Короб 1", FireProofCableMode.FireProof, system, "ТУ-КК");
            var net = new OpsNet();
            net.Net.Setup(n => n.GetNodes<IScsCanal>()).Returns(new List<IScsCanal>
            {
                Canal(fit), Canal(fit), Canal(Mount("Короб 2", FireProofCableMode.FireProof, system, "ТУ-Х")),
                Canal(Mount("Короб 3", FireProofCableMode.FireProof, null, "ТУ-КК")), Canal(Mount("Короб 4", FireProofCableMode.NoFireProof, null, "ТУ-Х")),
            });
            var otherBox = Box(fit, "ТУ-К2");
            net.Net.Setup(n => n.GetNodes<IOpsStarBox>()).Returns(new List<IOpsStarBox> { Box(fit, "ТУ-К1"), otherBox });
            bool mode = OpsBusBuilder.IsTraceFireProofMode;
            try
            {
                OpsBusBuilder.IsTraceFireProofMode = true;
                var check = OpsNet.Run(new OpsRootCheck(net.Net.Object, Mock.Of<IEmptyTraceCanalCreatorService>()), "OpsFireProofPartsCodeCheck");

                Assert.Equal(2, check.CountSuccObject);
                Assert.Equal(3, check.CountErrorObject);
                Assert.Contains("Короб 2", check.ErrorList[0].ErrorMsg);
                Assert.Contains("КК ТУ-Х", check.ErrorList[0].ErrorMsg);
                Assert.Contains("Короб 3", check.ErrorList[1].ErrorMsg);
                Assert.Same(otherBox, check.ErrorList[2].ErrorObject.Single());
            }
            finally
            {
                OpsBusBuilder.IsTraceFireProofMode = mode;
            }
        }

        private static DbCcMountSystem Mount(string name, FireProofCableMode mode, FireProofCableSystem system, string canalDocument) =>
            new DbCcMountSystem(Mock.Of<ICcDbAdaptorService>())
            {
                DbName = name, FireProofMode = mode, FireProofCableSystem = system,
                CableCanal = new DbScsCabelCanal { DbDocument = canalDocument, DbName = "КК " + canalDocument },
            };

        private static IScsCanal Canal(DbCcMountSystem mount) => Mock.Of<IScsCanal>(canal => canal.Db == mount);

        private static IOpsStarBox Box(DbCcMountSystem mount, string document)
        {
            var box = OpsNet.Of<IOpsStarBox>();
            box.SetupGet(b => b.MountSystem).Returns(mount);
            box.SetupGet(b => b.Db).Returns(new DbOpsBox { DbDocument = document, DbName = "Коробка" });
            return box.Object;
        }
    }
}
