using System.Collections.Generic;
using System.Linq;
using Moq;
using Prisarix.Acad;
using Prisarix.Acad.CadContextMenu;
using Prisarix.Acad.ObjectService;
using Prisarix.CAE;
using Prisarix.Electrica;
using Prisarix.Electrica.AddIn.CadContextMenu.BreakTrain;
using Prisarix.Electrica.AddIn.CadContextMenu.CreateTrain;
using Prisarix.Electrica.AddIn.CadContextMenu.ShowTrain;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.SCS;
using Xunit;

namespace Prisarix.Tests.Electrica
{
    /// <summary>
    /// The context menu of devices that can be fed one from another in a line (the Electrica add-in's train command
    /// builders, as the add-in's menu builder asks them): a device that can be in a line offers to start a line, and to
    /// start one from the last device a line reached once there is one (named by that device's marking); showing and
    /// breaking a line are offered only for a device that the train service finds a line's head for; other devices
    /// offer nothing. The line from the last device (CREATE_TRAIN_FROM_LAST) is built by the train service.
    /// </summary>
    public sealed class TrainMenuTests
    {
        [Fact]
        public void A_line_device_offers_a_new_line_the_line_from_the_last_device_and_show_and_break_only_in_a_line()
        {
            var inLine = LineDevice();
            var alone = LineDevice();
            var other = Mock.Of<IAcadNode>();
            var trains = new Mock<IElBuildTrainService>();
            trains.Setup(t => t.HeadOut(inLine)).Returns(Mock.Of<IScsCableOut>());
            var open = Mock.Of<ICadOpenService>();
            var highlight = Mock.Of<ICaeObjectHighlightService>();
            var fromLast = new CreateTrainFromLastCadCommand(trains.Object);
            var builders = new List<ICommandBuilder>
            {
                new CreateTrainCommandBuilder(trains.Object, new CreateTrainCadCommand(trains.Object), fromLast),
                new ShowTrainCommandBuilder(new ShowTrainCadCommand(trains.Object, highlight, open), trains.Object),
                new BreakTrainCommandBuilder(new BreakTrainCadCommand(open, trains.Object, highlight), trains.Object),
            };
            var drawing = new Dictionary<GlobalId, IAcadObject>();
            GlobalId Draw(IAcadObject o)
            {
                var id = new GlobalId(new HandleId((uint)drawing.Count + 1, 0), 1);
                drawing.Add(id, o);
                return id;
            }

            var (inLineId, aloneId, otherId) = (Draw(inLine), Draw(alone), Draw(other));
            var opener = new Mock<IAcadObjectOpenService>();
            opener.Setup(o => o.OpenObject<IAcadObject>(It.IsAny<GlobalId>())).Returns<GlobalId>(id => drawing[id]);
            var sorter = new Mock<IBuilderSorter>();
            sorter.Setup(s => s.Sort(It.IsAny<ICollection<ICommandBuilder>>())).Returns<ICollection<ICommandBuilder>>(b => b.ToList());
            var menu = new MenuBuilder(sorter.Object, opener.Object, builders);
            IEnumerable<string> Offered(params GlobalId[] ids) => menu.GetSupportedContextMenuCommands(ids).Select(c => c.Command.Name);

            Assert.Equal(new[] { "CREATE_TRAIN", "SHOW_TRAIN", "BREAK_TRAIN" }, Offered(inLineId));
            Assert.Equal(new[] { "CREATE_TRAIN" }, Offered(aloneId));
            Assert.Empty(Offered(otherId));
            Assert.Empty(Offered(inLineId, aloneId));

            var last = new Mock<IAcadNode>();
            last.As<ILabeledObject>().SetupGet(l => l.Marking).Returns("ЩР1-3");
            trains.Setup(t => t.GetLastOut()).Returns(last.Object);
            var items = menu.GetSupportedContextMenuCommands(new[] { aloneId });
            Assert.Equal(new[] { "CREATE_TRAIN", "CREATE_TRAIN_FROM_LAST" }, items.Select(c => c.Command.Name));
            Assert.Equal(string.Format(WireCommonLocalizationDictionary.CreateTrWithLastPipesWithName.GetLocalizedString(), "ЩР1-3"), items[1].Label);

            items[1].Command.Invoke();
            trains.Verify(t => t.BuildTrainFromLast(), Times.Once);
        }

        [Fact]
        public void Showing_or_breaking_a_line_with_nothing_selected_does_nothing()
        {
            var trains = new Mock<IElBuildTrainService>();
            var highlight = new Mock<ICaeObjectHighlightService>();
            var open = Mock.Of<ICadOpenService>(o => o.GetSelectedAcadObjects() == new List<IAcadObject>());

            new ShowTrainCadCommand(trains.Object, highlight.Object, open).Invoke();
            new BreakTrainCadCommand(open, trains.Object, highlight.Object).Invoke();

            trains.Verify(t => t.HeadOut(It.IsAny<IAcadObject>()), Times.Never);
            highlight.Verify(h => h.HighlightStructure(It.IsAny<ConnectHighlightInfo>()), Times.Never);
        }

        private static IAcadObject LineDevice()
        {
            var device = new Mock<IAcadNode>();
            device.As<ITrainSupport>();
            return device.Object;
        }
    }
}
