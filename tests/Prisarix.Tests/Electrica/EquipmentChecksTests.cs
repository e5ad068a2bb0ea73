using System.Linq;
using Moq;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.ChecksLib;
using Prisarix.Electrica.CheckService;
using Prisarix.ObjectLib.WireCommon.Traces.Trace;
using Prisarix.Platform.PlatformIfaces;
using Xunit;

namespace Prisarix.Tests.Electrica
{
    /// <summary>
    /// The Electrica equipment check group (ElEquipmentChecks, one of the groups ElProjectChecks lists), run on a net of
    /// labelled equipment: its marking check reports each device without a marking and each later device whose marking
    /// another already holds (the first keeps it), and the group counts those errors.
    /// </summary>
    public sealed class EquipmentChecksTests
    {
        [Fact]
        public void The_equipment_group_reports_an_unmarked_device_and_the_second_holder_of_a_marking()
        {
            var first = Device("Щ1", "1");
            var second = Device("Щ2", "1");
            var unmarked = Device("Щ3", "");
            var other = Device("Щ4", "2");
            var net = new Mock<IAcadNet> { DefaultValue = DefaultValue.Empty };
            net.Setup(n => n.GetNodes<ILabeledObject>()).Returns(new[] { first, second, unmarked, other });

            var group = new ElEquipmentChecks(net.Object, Mock.Of<IMessageBox>(), Mock.Of<IEmptyTraceCanalCreatorService>());
            group.DoCheck();

            var marking = group.GetChildren<CaeBaseCheck>().OfType<ElCheckObjectMarking>().Single();
            Assert.Equal(2, marking.CountErrorObject);
            Assert.Equal(2, marking.CountSuccObject);
            Assert.Equal(new object[] { second, unmarked }, marking.ErrorList.SelectMany(e => e.ErrorObject));
            Assert.Contains("1", marking.ErrorList[0].ErrorMsg);
            Assert.Contains("Щ3", marking.ErrorList[1].ErrorMsg);
            Assert.Equal(2, group.CountErrorObject);
        }

        private static ILabeledObject Device(string title, string marking)
        {
            var device = new Mock<IAcadNode>();
            device.SetupGet(d => d.TitleName).Returns(title);
            device.As<ILabeledObject>().SetupGet(d => d.Marking).Returns(marking);
            return (ILabeledObject)device.Object;
        }
    }
}
