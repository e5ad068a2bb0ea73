using System.Linq;
using Moq;
using Prisarix.Acad;
using Prisarix.Acad.Net;
using Prisarix.CAE.ChecksLib;
using Prisarix.ObjectLib.WireCommon.Traces.Trace;
using Prisarix.SCS;
using Prisarix.SCS.CheckModule.Checks;
using Xunit;

namespace Prisarix.Tests.Scs
{
    /// <summary>
    /// The SCS project check "ports connected to cabinets and panels", a child of the cabinet layout check that the SCS
    /// add-in's check group lists: a port with no panel is one error against its owner, a port on a panel one success.
    /// </summary>
    public sealed class PortsOnPanelsCheckTests
    {
        [Fact]
        public void A_port_on_no_panel_is_an_error_against_its_cabinet_and_a_port_on_a_panel_passes()
        {
            var cabinet = new Mock<IAcadNode>();
            cabinet.SetupGet(c => c.TitleName).Returns("Шкаф 1");
            var loose = new Mock<IScsPort>();
            loose.SetupGet(p => p.TitleName).Returns("П1");
            loose.SetupGet(p => p.MainOwner).Returns(cabinet.Object);
            loose.SetupGet(p => p.ParentObject).Returns(cabinet.Object);
            var connected = new Mock<IScsPort>();
            connected.SetupGet(p => p.Master).Returns(new Mock<IAcadMasterSlaveObject>().Object);
            var net = new Mock<IAcadNet>();
            net.Setup(n => n.GetNodes<IScsPort>()).Returns(new[] { loose.Object, connected.Object }.ToList());

            var check = new ScsCheck(net.Object, Mock.Of<IEmptyTraceCanalCreatorService>()).GetChildren<CaeBaseCheck>()
                .Single(child => child.GetType().Name == "AllIScsPortConToShell0304");
            check.DoCheck();

            Assert.Equal(1, check.CountErrorObject);
            Assert.Equal(1, check.CountSuccObject);
            var error = Assert.Single(check.ErrorList);
            Assert.Contains("П1", error.ErrorMsg);
            Assert.Contains("Шкаф 1", error.ErrorMsg);
            Assert.Same(cabinet.Object, Assert.Single(error.ErrorObject));
        }
    }
}
