using System.Collections.Generic;
using Moq;
using Prisarix.Acad;
using Prisarix.Acad.ObjectService;
using Prisarix.CAE;
using Prisarix.Electrica;
using Prisarix.Electrica.AddIn.CadContextMenu.BreakTrain;
using Prisarix.SCS;
using Xunit;

namespace Prisarix.Tests.Electrica
{
    /// <summary>
    /// The context-menu command that breaks a line of devices fed one from another (BREAK_TRAIN, on the device picked for
    /// the menu): the line's head cable out (the train service finds it from the picked device) drops every reference,
    /// the net saves the changed objects once, and the out's owner is highlighted red before the highlight is reset with
    /// the command's answer.
    /// </summary>
    public sealed class BreakTrainCommandTests
    {
        [Fact]
        public void Breaking_a_line_clears_its_head_out_saves_the_net_and_highlights_the_owner_red()
        {
            var ownerId = new GlobalId(new HandleId(7, 0), 1);
            var owner = Mock.Of<IAcadNode>(o => o.AcId == ownerId);
            var head = new Mock<IScsCableOut>();
            head.SetupGet(h => h.SlaveList).Returns(new List<AcadObjectRef>());
            head.SetupGet(h => h.MainAcadNodeOwner).Returns(owner);
            var net = new Mock<IAcadNet> { DefaultValue = DefaultValue.Mock };
            var device = Mock.Of<IAcadNode>(d => d.Net == net.Object);
            var trains = new Mock<IElBuildTrainService>();
            trains.Setup(t => t.HeadOut(device)).Returns(head.Object);
            var highlight = new Mock<ICaeObjectHighlightService>();
            ConnectHighlightInfo shown = null;
            highlight.Setup(h => h.HighlightStructure(It.IsAny<ConnectHighlightInfo>())).Callback<ConnectHighlightInfo>(i => shown = i);
            var open = Mock.Of<ICadOpenService>(o => o.GetSelectedAcadObjects() == new List<IAcadObject> { device });

            new BreakTrainCadCommand(open, trains.Object, highlight.Object).Invoke();

            head.Verify(h => h.RemoveAll(), Times.Once);
            Mock.Get(net.Object.ModelObjects).Verify(m => m.SaveMeModifiedObjects(), Times.Once);
            Assert.Equal(new[] { ownerId }, shown.RedObjects);
            highlight.Verify(h => h.ResetWithResponse(It.IsAny<string>()), Times.Once);
        }
    }
}
