/*
 * Checks the cable tab's show-route button and the fault display, both over one AsuProjectCables
 * whose count is mocked. ShowCableObjects is the only command registered, and the command line
 * runs the named command at once. The plan's show service is mocked, so the test counts the
 * ShowObjects calls and the strings typed. It does this as the drawing goes from uncounted, to
 * counted, to changed by a new product version.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Moq;
using Prisarix.Acad;
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.Module;
using Prisarix.ASU.AddIn.Cables;
using Prisarix.ASU.AddIn.Cables.Commands;
using Prisarix.ASU.Core.ProjectModel.Cables;
using Prisarix.ASU.Core.ProjectModel;
using Prisarix.ASU.Core.ProjectModel.Settings;
using Prisarix.ASU.ProjectEditor.Cables;
using Prisarix.ASU.ProjectEditor.Roles;
using Prisarix.ASU.ProjectEditor.Shell;
using Prisarix.Studio.Tree;
using Prisarix.ASU.Core.ProjectModel.Store;
using Prisarix.Cad.Impl.CadCommand;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Common.Nets;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.ObjectLib.Spatial.Product;
using Xunit;

namespace Prisarix.Tests.Asu
{
    /// <summary>
    /// The "show" of a cable fault or of a cable's route (AsuProjectCables; the route as the cable tab's button
    /// asks for it, CableCommands, offered on a row of a routed span) through the [CadCommand]
    /// ASU_SHOW_CABLE_OBJECTS, registered as the add-in registers its commands: the objects of the last count are
    /// selected and zoomed to on the plan, once a request; an unknown fault, or a count the drawing has changed
    /// since, shows nothing and offers no route.
    /// </summary>
    public sealed class ShowCableObjectsTests
    {
        [Fact]
        public void A_faults_or_routes_objects_are_shown_from_the_last_count_and_nothing_once_the_drawing_changed()
        {
            var registered = new List<ICadCommandRegistration>();
            var register = new Mock<ICadCommandRegister>();
            register.Setup(r => r.Register(It.IsAny<ICadCommandRegistration>())).Callback<ICadCommandRegistration>(registered.Add);
            var checker = Mock.Of<ICadCommandSupportChecker>(c => c.Support(It.IsAny<string>()) == true);
            var typed = new List<string>();
            var commandLine = new Mock<IAcadCmdService>();
            // This command line runs the command inside the send itself, with no queue. Each
            // string is recorded with its newline.
            commandLine.Setup(c => c.SendStringToExecute(It.IsAny<string>())).Callback<string>(text =>
            {
                typed.Add(text);
                ((CadCommandRegistration)registered.Single(r => r.Name + "\n" == text)).Action();
            });
            // Fault 3 is made of two objects and the span's route of one, so each ShowObjects call
            // can be matched to its source by its ids.
            var fault = ImmutableArray.Create(new GlobalId(new HandleId(5, 0), 1), new GlobalId(new HandleId(6, 0), 1));
            var route = ImmutableArray.Create(new GlobalId(new HandleId(9, 0), 2));
            var span = new CableSpanKey(new ProjectRowKey(typeof(DbAsuNodeInstance), 4), 1, 2);
            // Every count returns one span routed at 1200, fault 3 and the span's route; no fault
            // numbered 4 exists.
            var count = Mock.Of<IProjectCableCount>(c => c.Count(It.IsAny<IAcadNet>()) == new CountedCables(
                new CableRoutes(DateTime.Now, new[] { new KeyValuePair<CableSpanKey, SpanRoute>(span, new SpanRoute(SpanRouteState.Routed, 1200)) }.ToConstantDictionary(),
                    ConstantDictionary<CableSpanKey, SpanLength>.Empty, ImmutableArray<NetFault>.Empty),
                new[] { new KeyValuePair<int, ImmutableArray<GlobalId>>(3, fault) }.ToConstantDictionary(),
                new[] { new KeyValuePair<CableSpanKey, ImmutableArray<GlobalId>>(span, route) }.ToConstantDictionary()));
            var product = new Mock<ISpatialProduct>();
            // Version 1 is the drawing the count is taken on. Setting version 2 further down makes
            // that count out of date.
            product.Setup(p => p.Version).Returns(1);
            var cables = new AsuProjectCables(count, commandLine.Object, product.Object,
                Mock.Of<IAsuSettingService>(s => s.Settings == ModelSettings.Default));
            var show = new Mock<ICadShowOnPlanService>();
            new CadCommandHandler(new ICadCommand[] { new ShowCableObjects(cables, show.Object) }, new[] { checker }, register.Object);
            var selection = new Selection();
            var dialogs = Mock.Of<ICableDialogs>();
            // The button comes from CableCommands over an in-memory model, mocked dialogs and the
            // selection below, and it shares the same cables object.
            var showRoute = new CableCommands(new CommandServices(new AsuProjectModel(new MemoryProjectStore(), ModelSettings.Default), dialogs,
                selection), dialogs, cables).ShowRouteCommand;
            // The button reads this selected row to find which span's route to show.
            selection.SelectedItems = ImmutableArray.Create<IItem>(new CableRow(span));
            // Lay receives a net that lists no nodes and returns mocks for any other member.
            var net = new Mock<IAcadNet> { DefaultValue = DefaultValue.Mock };
            net.Setup(n => n.Nodes).Returns(Enumerable.Empty<INode>());

            // Before any Lay there is no count, so the fault types nothing and the route button is
            // disabled.
            cables.ShowFault(3);
            Assert.False(showRoute.CanExecute(null));
            Assert.Empty(typed);

            cables.Lay(net.Object);
            // Fault 3 is typed and shown. Fault 4 is unknown and types nothing, as the total of
            // two typed strings below confirms.
            cables.ShowFault(3);
            cables.ShowFault(4);
            Assert.True(showRoute.CanExecute(null));
            showRoute.Execute(null);
            show.Verify(s => s.ShowObjects(It.Is<IReadOnlyList<GlobalId>>(ids => ids.SequenceEqual(fault)),
                It.Is<ShowObjectSettings>(o => o.Select && !o.WaitUserInput && o.ZoomScale == 0.5)), Times.Once);
            show.Verify(s => s.ShowObjects(It.Is<IReadOnlyList<GlobalId>>(ids => ids.SequenceEqual(route)), It.IsAny<ShowObjectSettings>()), Times.Once);
            Assert.Equal(2, typed.Count);

            ((CadCommandRegistration)registered.Single()).Action();
            // A new product version means the drawing changed since the count. The same fault then
            // shows nothing, and the route is no longer offered.
            product.Setup(p => p.Version).Returns(2);
            cables.ShowFault(3);
            Assert.False(showRoute.CanExecute(null));
            show.Verify(s => s.ShowObjects(It.IsAny<IReadOnlyList<GlobalId>>(), It.IsAny<ShowObjectSettings>()), Times.Exactly(2));
            Assert.Equal(2, typed.Count);
        }

        // A row of the cable tab as its buttons read it: the span it stands for. (A proxy of the tree's row interfaces
        // made by Moq left the runtime unable to start the Studio later in the same process.)
        private sealed class CableRow : Item, ICableLineRow
        {
            /// <summary>
            /// The row stands for a span and no cable line; its other members return fixed empty
            /// values.
            /// </summary>
            public CableRow(CableSpanKey span) => CableSpan = span;
            public CableLineKey? CableLine => null;
            public CableSpanKey? CableSpan { get; }
            public TreeRowKey Key => default;
            public string Text => string.Empty;
            public TreeRowKey? ParentKey => null;
            public object CreateProperties() => null;
        }

        // The cable tab's tree as its buttons read it: the rows selected.
        private sealed class Selection : IEditorSelection
        {
            public ImmutableArray<IItem> SelectedItems { get; set; } = ImmutableArray<IItem>.Empty;
            /// <summary>
            /// The single-row and multi-row views filter the selected items down to project rows.
            /// Every other member throws, so any use of the tree beyond reading the selection fails
            /// the test.
            /// </summary>
            public IProjectRow SelectedRow => SelectedItems.OfType<IProjectRow>().FirstOrDefault();
            public ImmutableArray<IProjectRow> SelectedRows => SelectedItems.OfType<IProjectRow>().ToImmutableArray();
            public ImmutableArray<TreeRowKey> RowsAbove(IProjectRow row) => throw new NotSupportedException();
            public IItem Find(TreeRowKey key) => throw new NotSupportedException();
            public void Select(IItem row) => throw new NotSupportedException();
            public void Refresh() => throw new NotSupportedException();
            public void Rebuild(ImmutableArray<TreeRowKey> keys) => throw new NotSupportedException();
            public void ShowTrees(ImmutableArray<TreeRowKey> keys) => throw new NotSupportedException();
            public void Show(TreeRowKey key) => throw new NotSupportedException();
            public void ShowInProject(TreeRowKey key) => throw new NotSupportedException();
            public void Reveal(TreeRowKey key) => throw new NotSupportedException();
        }
    }
}
