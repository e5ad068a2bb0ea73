using System.Collections.Immutable;
using System.Linq;
using Prisarix.ASU.Core.ProjectModel;
using Prisarix.ASU.Core.ProjectModel.Settings;
using Prisarix.ASU.Core.ProjectModel.Systems;
using Prisarix.ObjectLib.ASU.Db.Project;
using Xunit;

namespace Prisarix.Tests.Asu
{
    /// <summary>
    /// Moving and copying a branch of the element tree (ProjectBranches), as the editor's "move to" and
    /// "copy to" menus offer them: the places offered, a copy with its own code and its cabinets under positions
    /// of their own, and a move that takes the branch's cabinets along.
    /// </summary>
    public sealed class BranchesTests
    {
        [Fact]
        public void A_subsystem_is_offered_other_places_copied_with_new_code_and_cabinet_positions_and_moved_with_its_cabinets()
        {
            var model = new AsuProjectModel(new MemoryProjectStore(), ModelSettings.Default);
            var first = model.Systems.AddElement(SystemElementKind.System, null);
            var second = model.Systems.AddElement(SystemElementKind.System, null);
            var subsystem = model.Systems.AddElement(SystemElementKind.FunctionalSubsystem, first);
            var cabinet = model.Cabinets.Add(subsystem);
            var branch = ImmutableArray.Create(Branch.Of(subsystem));

            Assert.Equal(new[] { second.DbId }, model.Branches.PlacesToMove(branch).Select(e => e.DbId));
            Assert.DoesNotContain(subsystem.DbId, model.Branches.PlacesToCopy(branch).Select(e => e.DbId));

            Assert.Single(model.Branches.Copy(branch, first));
            var children = model.Systems.ChildrenOf(first);
            Assert.Equal(2, children.Length);
            Assert.NotEqual(children[0].Code, children[1].Code);
            var positions = model.Cabinets.All().Select(c => c.Position).ToArray();
            Assert.Equal(2, positions.Length);
            Assert.Equal(positions.Length, positions.Distinct().Count());

            Assert.True(model.Branches.Move(branch, second));
            Assert.Equal(second.DbId, model.Systems.ParentOf(subsystem).DbId);
            Assert.Equal(subsystem.DbId, model.Cabinets.All().Single(c => c.DbId == cabinet.DbId).Element.DbId);
            Assert.False(model.Branches.Move(branch, second));
        }
    }
}
