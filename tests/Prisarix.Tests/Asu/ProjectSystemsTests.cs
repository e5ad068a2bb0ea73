using System;
using Prisarix.ASU.Core.ProjectModel;
using Prisarix.ASU.Core.ProjectModel.Settings;
using Prisarix.ObjectLib.ASU.Db.Project;
using Xunit;

namespace Prisarix.Tests.Asu
{
    /// <summary>
    /// The project's element tree (ProjectSystems), which every part of the project hangs under: where a kind
    /// of element may stand, the codes new elements take, the hierarchical number built from the codes, and a code
    /// refused when a sibling holds it.
    /// </summary>
    public sealed class ProjectSystemsTests
    {
        [Fact]
        public void Elements_stand_where_their_kind_may_take_free_codes_and_are_numbered_from_the_root_down()
        {
            var systems = new AsuProjectModel(new MemoryProjectStore(), ModelSettings.Default).Systems;
            var first = systems.AddElement(SystemElementKind.System, null);
            var second = systems.AddElement(SystemElementKind.System, null);
            var block = systems.AddElement(SystemElementKind.TerritorialBlock, first);
            var subsystem = systems.AddElement(SystemElementKind.FunctionalSubsystem, block);

            Assert.NotEqual(first.Code, second.Code);
            Assert.Equal(first.Code + "." + block.Code + "." + subsystem.Code, systems.FullNumber(subsystem));
            Assert.Throws<InvalidOperationException>(() => systems.AddElement(SystemElementKind.System, first));
            Assert.Throws<InvalidOperationException>(() => systems.AddElement(SystemElementKind.TerritorialBlock, null));

            Assert.False(systems.SetCode(second, " " + first.Code.ToLowerInvariant() + " "));
            Assert.False(systems.SetCode(second, " "));
            Assert.True(systems.SetCode(block, " " + first.Code + " "));
            Assert.Equal(first.Code + "." + first.Code + "." + subsystem.Code, systems.FullNumber(subsystem));
            Assert.Equal(new[] { first, second }, systems.Roots);
        }
    }
}
