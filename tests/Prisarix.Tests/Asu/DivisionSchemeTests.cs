using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Moq;
using Prisarix.Acad.CadCommand;
using Prisarix.ASU.AddIn.CadCommand;
using Prisarix.ASU.AddIn.Reports.DivisionScheme;
using Prisarix.ASU.AddIn.Reports.Sheets;
using Prisarix.ASU.Core.ProjectModel;
using Prisarix.ASU.Core.ProjectModel.Settings;
using Prisarix.Cad.Impl.CadCommand;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.Platform.PlatformIfaces;
using Xunit;

namespace Prisarix.Tests.Asu
{
    /// <summary>
    /// The division scheme (Prisarix.ASU.AddIn): the [CadCommand] ASU_DIVISION_SCHEME, registered as the CAD add-in registers its
    /// commands, reads the project's element tree through the project reader and hands the laid-out sheet to the
    /// sheet document; a project without systems gets a message and no drawing. Then the layout's rules: a block
    /// per element with its nodes under a divider, children hung centred under their parent and joined to it.
    /// </summary>
    public sealed class DivisionSchemeTests
    {
        private static readonly SheetText Text = new SheetText(2.5, text => text.Length * 2.0);

        [Fact]
        public void The_registered_command_draws_a_block_per_element_with_its_nodes_and_an_empty_project_gets_a_message()
        {
            var store = new MemoryProjectStore();
            var model = new AsuProjectModel(store, ModelSettings.Default);
            var document = new Mock<ISheetDocument>();
            var drawings = new List<ImmutableArray<SheetDrawing>>();
            document.Setup(d => d.Create(It.IsAny<string>(), It.IsAny<Func<SheetText, ImmutableArray<SheetDrawing>>>()))
                .Callback<string, Func<SheetText, ImmutableArray<SheetDrawing>>>((_, arrange) => drawings.Add(arrange(Text)));
            var messages = new Mock<IMessageBox>();
            var command = Registered(new DrawDivisionScheme(new ProjectDivision(new ProjectReader(model)),
                new DivisionSchemeDrawing(document.Object), messages.Object));

            command.Action();
            messages.Verify(m => m.Show(It.IsAny<object>(), It.IsAny<object>(), It.IsAny<MessageBoxButton>(), It.IsAny<MessageBoxImage>()), Times.Once);
            Assert.Empty(drawings);

            var system = model.Systems.AddElement(SystemElementKind.System, null);
            var block = model.Systems.AddElement(SystemElementKind.TerritorialBlock, system);
            store.Add<DbAsuNodeInstance>(row => { row.Element = block; row.InstanceName = "TE1"; });
            command.Action();

            var labels = Assert.Single(Assert.Single(drawings)).Picture.Labels.Select(label => label.Text).ToList();
            Assert.Contains(model.Systems.FullNumber(system), labels);
            Assert.Contains(model.Systems.FullNumber(block), labels);
            Assert.Contains("TE1", labels);
            messages.Verify(m => m.Show(It.IsAny<object>(), It.IsAny<object>(), It.IsAny<MessageBoxButton>(), It.IsAny<MessageBoxImage>()), Times.Once);
        }

        [Fact]
        public void Children_hang_centred_under_their_parent_joined_by_a_trunk_and_only_a_block_with_nodes_has_a_divider()
        {
            var leaf = new DivisionSchemeBlock("1.1", "", ImmutableArray.Create("TE1", "PE2"), ImmutableArray<DivisionSchemeBlock>.Empty);
            var wide = new DivisionSchemeBlock("1.2", "A much longer title of the block", ImmutableArray<string>.Empty,
                ImmutableArray<DivisionSchemeBlock>.Empty);
            var root = new DivisionSchemeBlock("1", "Plant", ImmutableArray<string>.Empty, ImmutableArray.Create(leaf, wide));
            var single = new DivisionSchemeBlock("2", "", ImmutableArray<string>.Empty, ImmutableArray.Create(leaf));

            var sheet = DivisionSchemeLayout.Arrange(ImmutableArray.Create(root, single), Text.Height, Text.WidthOf);

            var frames = sheet.Frames;
            Assert.Equal(new[] { "1", "1.1", "1.2", "2", "1.1" }, frames.Select(frame => frame.Texts[0].Text));
            Assert.Equal(new bool[] { false, true, false, false, true }, frames.Select(frame => frame.Separator.HasValue));
            // the children of the first root lie below it, apart, and centred as a row under it
            Assert.All(new[] { frames[1], frames[2] }, child => Assert.True(child.Top < frames[0].Bottom));
            Assert.True(frames[1].Right < frames[2].Left);
            Assert.Equal(frames[0].CenterX, (frames[1].CenterX + frames[2].CenterX) / 2, 6);
            // the second root starts right of everything the first one spans, with a single child straight below it
            Assert.True(frames[3].Left > Math.Max(frames[0].Right, frames[2].Right));
            Assert.Equal(frames[3].CenterX, frames[4].CenterX, 6);
            // two children: a stem, a trunk and two drops; one child: one straight line
            Assert.Equal(5, sheet.Links.Length);
            Assert.Equal(frames[3].CenterX, sheet.Links[4].Start.X, 6);
            Assert.Equal(frames[4].Top, sheet.Links[4].End.Y, 6);
        }

        private static CadCommandRegistration Registered(ICadCommand command)
        {
            var registered = new List<ICadCommandRegistration>();
            var register = new Mock<ICadCommandRegister>();
            register.Setup(r => r.Register(It.IsAny<ICadCommandRegistration>())).Callback<ICadCommandRegistration>(registered.Add);
            var checker = new Mock<ICadCommandSupportChecker>();
            checker.Setup(c => c.Support(It.IsAny<string>())).Returns(true);
            new CadCommandHandler(new[] { command }, new[] { checker.Object }, register.Object);
            return (CadCommandRegistration)registered.Single(r => r.Name == DrawDivisionScheme.CommandName);
        }
    }
}
