using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.CAE.ChecksLib;
using Prisarix.OPS.CheckModule;
using Prisarix.OPS.Db.DbTables.DbDevices;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Xunit;

namespace Prisarix.Tests.Ops
{
    /// <summary>
    /// The OPS cabinet checks, under the cabinet group that the OPS check group (OpsProjectChecks) gives for a net: every device in a cabinet
    /// and the cabinet itself have their three dimensions in the catalogue, each device fits the cabinet less twice the
    /// horizontal margin (width and depth) and twice the vertical spacing (height), and each device has its symbol.
    /// </summary>
    public sealed class ShellChecksTests
    {
        [Fact]
        public void A_device_without_a_dimension_one_too_wide_for_its_cabinet_and_one_without_a_symbol_are_errors()
        {
            var net = new OpsNet();
            var fits = Device("fits", 500, 600, 200);
            var wide = Device("wide", 561, 600, 200);
            var tall = Device("tall", 500, 700, 200);
            var flat = Device("flat", 500, 600, 0, symbol: false);
            var shell = OpsNet.Of<IOpsShell>();
            var db = new DbOpsShell { DbWidth = 600, DbHeight = 800, DbDepth = 300 };
            shell.SetupGet(s => s.Db).Returns(db);
            shell.As<IOpsDevice>().SetupGet(s => s.Db).Returns(db);
            shell.SetupGet(s => s.IsMasterDevice).Returns(true);
            shell.SetupGet(s => s.HorizontalLimitBetweenShellAndDevice).Returns(20);
            shell.SetupGet(s => s.VerticalLimitBetweenDevices).Returns(50);
            shell.Setup(s => s.GetEquipment()).Returns(new List<IOpsDevice> { fits, wide, tall, flat });
            net.Add(shell);

            var group = new OpsShellChecks(net.Net.Object);

            Assert.Equal(new[] { flat }, Errors(OpsNet.Run(group, "OpsShellDimensionsCheck"), succeeded: 4));
            Assert.Equal(new[] { wide, tall }, Errors(OpsNet.Run(group, "OpsShellCapacityCheck"), succeeded: 2));
            Assert.Equal(new[] { flat }, Errors(OpsNet.Run(group, "OpsShellUgoCheck"), succeeded: 3));
        }

        private static IOpsDevice Device(string name, double width, double height, double depth, bool symbol = true)
        {
            var device = OpsNet.Of<IOpsDevice>();
            device.SetupGet(d => d.Db).Returns(new DbOpsNotifier { DbWidth = width, DbHeight = height, DbDepth = depth });
            device.SetupGet(d => d.UgoId).Returns(symbol ? new GlobalId(default, 1) : GlobalId.Null);
            device.SetupGet(d => d.TitleName).Returns(name);
            return device.Object;
        }

        private static IOpsDevice[] Errors(CaeBaseCheck check, int succeeded)
        {
            Assert.Equal(succeeded, check.CountSuccObject);
            Assert.Equal(check.ErrorList.Count, check.CountErrorObject);
            return check.ErrorList.SelectMany(error => error.ErrorObject).Cast<IOpsDevice>().ToArray();
        }
    }
}
