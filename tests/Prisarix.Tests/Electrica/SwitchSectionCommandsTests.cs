using System.Collections.Generic;
using System.Linq;
using Moq;
using Prisarix.Acad;
using Prisarix.Acad.CadContextMenu;
using Prisarix.Acad.Net;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.ObjectService;
using Prisarix.CAE;
using Prisarix.Electrica;
using Prisarix.ObjectLib.ESN.CadContextMenu.ConnectAllSwitches;
using Prisarix.ObjectLib.ESN.CadContextMenu.ConnectToSwitch;
using Prisarix.ObjectLib.ESN.CadContextMenu.DisconnectFromSwitch;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.SCS;
using Xunit;

namespace Prisarix.Tests.Electrica
{
    /// <summary>
    /// A light switch's entries of the CAD context menu (the ESN command builders as the add-in's menu builder asks them)
    /// and the disconnect command they lead to: a picked switch offers to connect to and to disconnect from each of its
    /// sections, labelled with the section's Roman numeral and handing the command the section's number, and to connect
    /// all lights of its room only when it has a single section; two switches picked offer nothing. DISCONNECT_FROM_SWITCH
    /// takes the typed section number from 1, drops that section's lights alone and saves the two changed objects; a number
    /// of no section (0, past the last one, not a number) changes and saves nothing.
    /// </summary>
    public sealed class SwitchSectionCommandsTests
    {
        [Fact]
        public void A_switch_offers_each_section_by_its_numeral_and_disconnect_drops_the_typed_sections_lights_alone()
        {
            var net = new Mock<IAcadNet> { DefaultValue = DefaultValue.Mock };
            var repository = new ModelRepository(net.Object, Mock.Of<INetObjectSerializer>());
            net.SetupGet(n => n.ModelObjects).Returns(repository);
            var first = Section(net.Object, 1, out var firstLight);
            var second = Section(net.Object, 2, out var secondLight);
            var twoSections = Switch(first, second);
            var oneSection = Switch(Section(net.Object, 3, out _));
            repository.SaveMeModifiedObjects();
            net.Invocations.Clear();
            var input = new Mock<IAcadHighlightManager>();
            void Type(string typed) => input.Setup(h => h.AcadGetUserInput(It.IsAny<string>(), out typed));
            var open = Mock.Of<ICadOpenService>(o => o.GetSelectedOrSelectObjects<IElSwitch>() == new List<IElSwitch> { twoSections });
            var disconnect = new DisconnectFromSwitchCadCommand(open, input.Object);
            var builders = new List<ICommandBuilder>
            {
                new ConnectToSwitchCommandBuilder(new ConnectToSwitchCadCommand(Mock.Of<IMasterDeviceConnecting>(), open,
                    Mock.Of<IScaledSelectionService>(), input.Object)),
                new ConnectAllSwitchesCommandBuilder(new ConnectAllSwitchesCadCommand(open, Mock.Of<IAcadObjectOpenService>(),
                    Mock.Of<IMasterDeviceConnecting>(), Mock.Of<IObjectBankCollection>())),
                new DisconnectFromSwitchCommandBuilder(disconnect),
            };
            var drawing = new Dictionary<GlobalId, IAcadObject>
            {
                [Id(10)] = (IAcadObject)twoSections,
                [Id(11)] = (IAcadObject)oneSection,
            };
            var opener = new Mock<IAcadObjectOpenService>();
            opener.Setup(o => o.OpenObject<IAcadObject>(It.IsAny<GlobalId>())).Returns<GlobalId>(id => drawing[id]);
            var sorter = new Mock<IBuilderSorter>();
            sorter.Setup(s => s.Sort(It.IsAny<ICollection<ICommandBuilder>>())).Returns<ICollection<ICommandBuilder>>(b => b.ToList());
            var menu = new MenuBuilder(sorter.Object, opener.Object, builders);

            var items = menu.GetSupportedContextMenuCommands(new[] { Id(10) });
            Assert.Equal(new[]
            {
                (string.Format(ElsLocalizationManager.ConnectToSwitch, "I"), "1\n"), (string.Format(ElsLocalizationManager.ConnectToSwitch, "II"), "2\n"),
                (string.Format(ElsLocalizationManager.DisconnectFromSwitch, "I"), "1\n"), (string.Format(ElsLocalizationManager.DisconnectFromSwitch, "II"), "2\n"),
            }, items.Select(i => (i.Label, i.Parameters)));
            Assert.Same(disconnect, items[3].Command);
            Assert.Equal(new[] { "CONNECT_TO_SWITCH", "CONNECT_ALL_SWITCHES", "DISCONNECT_FROM_SWITCH" },
                menu.GetSupportedContextMenuCommands(new[] { Id(11) }).Select(i => i.Command.Name));
            Assert.Empty(menu.GetSupportedContextMenuCommands(new[] { Id(10), Id(11) }));

            foreach (var number in new[] { "0", "3", "II" })
            {
                Type(number);
                disconnect.Invoke();
            }

            Assert.Single(second.SlaveList);
            net.Verify(n => n.SaveObject(It.IsAny<IAcadObject>(), It.IsAny<bool>(), It.IsAny<int>()), Times.Never);
            Type("2");
            disconnect.Invoke();
            Assert.Empty(second.SlaveList);
            Assert.Null(secondLight.Master);
            Assert.Same(first, firstLight.Master);
            Assert.Single(first.SlaveList);
            net.Verify(n => n.SaveObject(second, false, 1), Times.Once);
            net.Verify(n => n.SaveObject(secondLight, false, 1), Times.Once);
            net.Verify(n => n.SaveObject(first, It.IsAny<bool>(), It.IsAny<int>()), Times.Never);
        }

        private static GlobalId Id(uint handle) => new GlobalId(new HandleId(handle, 0), 1);

        // A switch section with one light connected to it.
        private static ElSwitchSection Section(IAcadNet net, uint handle, out ScsCableSlave light)
        {
            var section = new ElSwitchSection(net) { AcId = Id(handle) };
            light = new ScsCableSlave(net) { AcId = Id(handle + 100) };
            light.Master = section;
            return section;
        }

        private static IElSwitch Switch(params ElSwitchSection[] sections)
        {
            var device = new Mock<IAcadNode>();
            var elSwitch = device.As<IElSwitch>();
            elSwitch.Setup(s => s.GetChildren<ElSwitchSection>()).Returns(sections.ToList());
            return elSwitch.Object;
        }
    }
}
