using System.Collections.Generic;
using System.Linq;
using Moq;
using Prisarix.Acad;
using Prisarix.CAE.ChecksLib;
using Prisarix.Common.Nets;
using Prisarix.ObjectLib.SCS.Ports;
using Prisarix.ObjectLib.WireCommon.Traces.Trace;
using Prisarix.SCS;
using Prisarix.SCS.CheckModule.Checks;
using Xunit;

namespace Prisarix.Tests.Scs
{
    /// <summary>
    /// The numbering of the trunk cables of the cabinets' group ports, which the SCS update runs before tracing
    /// (IScsShellsCablesAutoNumberingService): auto-numbered cables take the smallest free numbers in turn, skipping
    /// the numbers set by hand; the SCS check's cable numbering child then reports each further use of a number as an
    /// error and every first use as a success.
    /// </summary>
    public sealed class CableNumberingTests
    {
        [Fact]
        public void Auto_numbers_skip_the_manual_ones_and_a_manual_number_used_twice_is_one_error_against_both_ports()
        {
            var net = new Mock<IAcadNet>();
            var first = new ScsGroupPort(net.Object);
            var second = new ScsGroupPort(net.Object);
            var manual = Record(net.Object, first, 2);
            var auto1 = Record(net.Object, first, null);
            var auto2 = Record(net.Object, second, null);
            var twice = Record(net.Object, second, 2);
            var auto3 = Record(net.Object, second, null);
            net.SetupGet(n => n.Nodes).Returns(new List<INode> { first, second });
            net.Setup(n => n.GetNodes<ScsGroupPort>()).Returns(new[] { first, second });

            IScsShellsCablesAutoNumberingService numbering = new ScsShellsCablesAutoNumberingService();
            numbering.NumberCables(net.Object);

            Assert.Equal(new[] { 1, 3, 4 }, new[] { auto1, auto2, auto3 }.Select(r => r.CabelNumber));
            Assert.Equal(2, manual.CabelNumber);
            Assert.Equal(2, twice.CabelNumber);

            var check = new ScsCheck(net.Object, Mock.Of<IEmptyTraceCanalCreatorService>()).GetChildren<CaeBaseCheck>()
                .OfType<CableNumberingCheck>().Single();
            check.DoCheck();

            Assert.Equal(4, check.CountSuccObject);
            Assert.Equal(1, check.CountErrorObject);
            var error = Assert.Single(check.ErrorList);
            Assert.Contains("2", error.ErrorMsg);
        }

        private static ScsCabelRecord Record(IAcadNet net, ScsGroupPort port, int? manualNumber)
        {
            var record = new ScsCabelRecord(net) { IsAutoNumbering = manualNumber is null, CabelNumber = manualNumber ?? 0 };
            port.CabRecList.Add(record);
            return record;
        }
    }
}
