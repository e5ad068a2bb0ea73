/*
 * Builds every menu builder of the two namespaces by reflection and runs the platform's
 * MenuBuilder over mocked picks. Commands are made first, and each builder then gets the command
 * of its parameter type from that list, so the command behind an item is one the test made. Pick
 * fills the shared _picked list and returns ids by position. The mocked object-open service
 * resolves ids through that list, and the mocked selection service returns the same list, so
 * building the menu and running a command see the same pick. Each Pick replaces the one before it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Moq;
using Prisarix.Acad;
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.CadContextMenu;
using Prisarix.Acad.ObjectService;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.ObjectLib.SCS;
using Prisarix.ObjectLib.WireCommon.ScsPanel.Shell;
using Prisarix.SCS;
using Xunit;

namespace Prisarix.Tests.Scs
{
    /// <summary>
    /// The SCS and wire-common context menu (the CAD's right-click): the platform's menu builder (MenuBuilder) asks
    /// every [CommandBuilder] of the SCS and WireCommon object libraries, each made over its own [CadCommand], which items
    /// the picked objects get: room contours get the work-place and cable-canal items (the rectangle layout only for
    /// one-rectangle rooms), one distribution cabinet its two schema items, trace cut notes the reversal, the grips and,
    /// for one note, the cut. The reversal item's command flips each picked note and saves it; the canal laying item
    /// hands its service only the picked contours.
    /// </summary>
    public sealed class ScsContextMenuTests
    {
        /// <summary>
        /// Types outside these namespaces are not made, so a builder whose command lies elsewhere
        /// gets a mock of it from Make.
        /// </summary>
        private static readonly string[] Namespaces = { "Prisarix.ObjectLib.SCS.", "Prisarix.ObjectLib.WireCommon." };

        private readonly Mock<ICadOpenService> _open = new Mock<ICadOpenService>();
        private readonly Mock<ICableCanalLayService> _canals = new Mock<ICableCanalLayService>();
        /// <summary>
        /// Shared by Pick, the object-open mock and the selection mock; an object's index here is
        /// the paperId of its id.
        /// </summary>
        private readonly List<IAcadObject> _picked = new List<IAcadObject>();

        [Fact]
        public void The_picked_objects_get_their_items_and_the_items_commands_act_on_the_picks()
        {
            var types = typeof(ScsValueSettings).Assembly.GetTypes().Where(t => Namespaces.Any(n => t.FullName.StartsWith(n))).ToList();
            var commands = types.Where(t => t.IsDefined(typeof(CadCommandAttribute), false)).Select(t => (ICadCommand)Make(t)).ToList();
            var builders = types.Where(t => t.IsDefined(typeof(CommandBuilderAttribute), false))
                .Select(t => (ICommandBuilder)Make(t, commands)).ToList();
            // Pinning the count makes a builder added to or dropped from these namespaces show up
            // as a failure.
            Assert.Equal(10, builders.Count);
            var sorter = new Mock<IBuilderSorter>();
            // Keeps the builders in the order given, so only their own support rules decide the
            // items.
            sorter.Setup(s => s.Sort(It.IsAny<ICollection<ICommandBuilder>>())).Returns<ICollection<ICommandBuilder>>(b => b.ToList());
            var opened = new Mock<IAcadObjectOpenService>();
            // Ids come from Pick, so paperId always indexes the current contents of _picked.
            opened.Setup(o => o.OpenObject<IAcadObject>(It.IsAny<GlobalId>())).Returns<GlobalId>(id => _picked[id.paperId]);
            var menu = new MenuBuilder(sorter.Object, opened.Object, builders);
            _open.Setup(o => o.GetSelectedAcadObjects()).Returns(_picked);

            var oneRect = Room(1);
            var twoRects = Room(2);
            Assert.Equal(new[] { "CREATE_WORK_PLACES_EVENLY", "CREATE_WORK_PLACES_RECT", "EMBED_WORK_PLACES_IN_CANAL", "LAY_CABLE_CANAL" },
                Items(menu, oneRect));
            Assert.Equal(new[] { "CREATE_WORK_PLACES_EVENLY", "EMBED_WORK_PLACES_IN_CANAL", "LAY_CABLE_CANAL" },
                Items(menu, oneRect, twoRects));
            var cabinet = Mock.Of<IScsShellDistr>();
            Assert.Equal(new[] { "CREATE_SHELL_SCHEMA", "CREATE_SHELL_SCHEMA_BACK_VIEW" }, Items(menu, cabinet));
            // Two cabinets get no items, so the schema items need exactly one cabinet; a room
            // mixed with a cabinet also gets none.
            Assert.Empty(Items(menu, cabinet, Mock.Of<IScsShellDistr>()));
            Assert.Empty(Items(menu, oneRect, cabinet));

            var note = new Mock<IScsTraceCutNote>();
            note.SetupProperty(n => n.ReverseDirectionPrp, false);
            var otherNote = new Mock<IScsTraceCutNote>();
            otherNote.SetupProperty(n => n.ReverseDirectionPrp, true);
            Assert.Equal(new[] { "CHANGE_COMPLEX_GRIPS", "CREATE_TRACE_CUT", "TRACE_CUT_REVERSE" }, Items(menu, note.Object));
            // With two notes the cut item drops out, as it is offered for a single note only.
            var items = menu.GetSupportedContextMenuCommands(Pick(note.Object, otherNote.Object));
            Assert.Equal(new[] { "CHANGE_COMPLEX_GRIPS", "TRACE_CUT_REVERSE" }, items.Select(i => i.Command.Name).OrderBy(n => n));
            // The reversal flips each note on its own (false to true, true to false) rather than
            // setting both to one value.
            items.Single(i => i.Command.Name == "TRACE_CUT_REVERSE").Command.Invoke();
            Assert.True(note.Object.ReverseDirectionPrp);
            Assert.False(otherNote.Object.ReverseDirectionPrp);
            note.Verify(n => n.SaveMe(), Times.Once);
            otherNote.Verify(n => n.SaveMe(), Times.Once);

            // Two rooms are picked, so the canal service must get both contours in pick order.
            menu.GetSupportedContextMenuCommands(Pick(oneRect, twoRects)).Single(i => i.Command.Name == "LAY_CABLE_CANAL").Command.Invoke();
            _canals.Verify(c => c.LayCableCanal(It.Is<IEnumerable<Prisarix.Acad.Ifaces.Contours.IAcadContour>>(
                r => r.SequenceEqual(new[] { oneRect, twoRects }))), Times.Once);
        }

        /// <summary>
        /// Names are sorted so the assertions do not depend on builder order.
        /// </summary>
        private IEnumerable<string> Items(MenuBuilder menu, params IAcadObject[] objects) =>
            menu.GetSupportedContextMenuCommands(Pick(objects)).Select(i => i.Command.Name).OrderBy(n => n);

        private IReadOnlyCollection<GlobalId> Pick(params IAcadObject[] objects)
        {
            _picked.Clear();
            _picked.AddRange(objects);
            // Each id carries its object's position, which the open mock reads back as paperId.
            return objects.Select((_, i) => new GlobalId(default, i)).ToList();
        }

        private IAcadObject Room(int rectangles)
        {
            var room = new Mock<IRoomContour>();
            // Only the number of entries is varied: one entry makes a one-rectangle room, two make
            // a room the rectangle layout item skips.
            room.As<Prisarix.Acad.Ifaces.Contours.IAcadContour>().SetupGet(r => r.CountourRectArray)
                .Returns(Enumerable.Repeat("0,0;1,1", rectangles).ToList());
            return room.Object;
        }

        // A command with the test's open service and canal service, a mock of any other service.
        private object Make(Type type) => Make(type, Array.Empty<ICadCommand>());

        private object Make(Type type, IReadOnlyList<ICadCommand> commands)
        {
            // Takes the constructor with the most parameters, so every service it accepts is
            // supplied.
            var constructor = type.GetConstructors().OrderByDescending(c => c.GetParameters().Length).First();
            // A parameter gets the open or canal mock, else the first made command of its type,
            // else a fresh mock; commands themselves are made with an empty list.
            var arguments = constructor.GetParameters().Select(p => p.ParameterType == typeof(ICadOpenService) ? _open.Object
                : p.ParameterType == typeof(ICableCanalLayService) ? _canals.Object
                : commands.FirstOrDefault(p.ParameterType.IsInstanceOfType)
                  ?? ((Mock)Activator.CreateInstance(typeof(Mock<>).MakeGenericType(p.ParameterType))).Object).ToArray();
            return constructor.Invoke(arguments);
        }
    }
}
