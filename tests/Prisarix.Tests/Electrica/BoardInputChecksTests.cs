using System.Collections.Generic;
using System.Linq;
using Moq;
using Prisarix.Acad;
using Prisarix.Acad.Net;
using Prisarix.Electrica;
using Prisarix.Electrica.CheckService;
using Prisarix.ObjectLib.WireCommon.CaeFider.Model;
using Prisarix.Platform.FormExtension;
using Xunit;

namespace Prisarix.Tests.Electrica
{
    /// <summary>
    /// Two of the board checks (ElCommonCheck lists them; two of its other checks ask the platform's container for
    /// services when made, so these are made here as the group makes them, on the net alone): a board other than a
    /// sub-board must have an input feeder, and each input feeder of a board that is neither the main one nor a
    /// sub-board must be connected to an outgoing feeder upstream (its feeder slave has a master); an input without a
    /// slave is counted neither way. An error marks the board (the input's main node).
    /// </summary>
    public sealed class BoardInputChecksTests
    {
        [Fact]
        public void A_board_without_input_and_an_input_connected_to_no_feeder_are_reported_the_main_and_sub_boards_pass_by()
        {
            var net = new Mock<IAcadNet> { DefaultValue = DefaultValue.Mock };
            net.SetupGet(n => n.ModelObjects).Returns(new ModelRepository(net.Object, Mock.Of<INetObjectSerializer>()));
            var upstream = new ElFider(net.Object, Mock.Of<IFiderFillingService>(), Mock.Of<IDbElFiderCraetor>(), Mock.Of<IElEarthingService>(),
                Mock.Of<IShellBusBuilder>(), Mock.Of<IGxlSetter>(), Mock.Of<IDialogStack>()) { AcId = new GlobalId(new HandleId(1, 0), 1) };
            var connected = Input(net.Object, "Ввод 1", 2, upstream);
            var loose = Input(net.Object, "Ввод 2", 3, null);
            var board = Board("ЩР1", connected, loose, Mock.Of<ICaeFider>());
            var main = Board("ГРЩ", Input(net.Object, "Ввод 3", 4, null));
            Mock.Get(main).SetupGet(s => s.IsMainShell).Returns(true);
            var sub = Board("ЩР1.1");
            Mock.Get(sub).SetupGet(s => s.IsSubBoard).Returns(true);
            var empty = Board("ЩР2");
            net.Setup(n => n.GetNodes<IShell>()).Returns(new List<IShell> { board, main, sub, empty });

            var inputs = new ElCheckConnectionInputGroupOfShell(net.Object);
            inputs.DoCheck();
            var hasInput = new ElCheckShellInGroup(net.Object);
            hasInput.DoCheck();

            Assert.Equal((1, 1), (inputs.CountErrorObject, inputs.CountSuccObject));
            var error = Assert.Single(inputs.ErrorList);
            Assert.Same(board, Assert.Single(error.ErrorObject));
            Assert.Contains("Ввод 2", error.ErrorMsg);
            Assert.Contains("ЩР1", error.ErrorMsg);
            Assert.Equal((1, 2), (hasInput.CountErrorObject, hasInput.CountSuccObject));
            Assert.Same(empty, Assert.Single(Assert.Single(hasInput.ErrorList).ErrorObject));
        }

        // An input feeder whose feeder slave hangs on the given upstream feeder (or on none).
        private static ICaeFider Input(IAcadNet net, string title, uint handle, ElFider upstream)
        {
            var slave = new ElFiderSlave(net) { AcId = new GlobalId(new HandleId(handle, 0), 1) };
            slave.Master = upstream;
            var input = new Mock<ICaeFider>();
            input.SetupGet(f => f.TitleName).Returns(title);
            input.Setup(f => f.GetChild<ElFiderSlave>()).Returns(slave);
            return input.Object;
        }

        private static IShell Board(string title, params ICaeFider[] inputs)
        {
            var board = new Mock<IShell>();
            board.SetupGet(b => b.TitleName).Returns(title);
            board.SetupGet(b => b.InputFiders).Returns(inputs.ToList());
            board.As<IAcadNode>();
            foreach (var input in inputs)
            {
                Mock.Get(input).SetupGet(f => f.MainAcadNodeOwner).Returns((IAcadNode)board.Object);
                Mock.Get(input).SetupGet(f => f.MainOwner).Returns(board.Object);
            }

            return board.Object;
        }
    }
}
