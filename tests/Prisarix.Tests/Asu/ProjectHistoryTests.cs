using Prisarix.ASU.Core.ProjectModel;
using Prisarix.ASU.Core.ProjectModel.Settings;
using Prisarix.ASU.Core.ProjectModel.Undo;
using Prisarix.ObjectLib.ASU.Db.Project;
using Xunit;

namespace Prisarix.Tests.Asu
{
    /// <summary>
    /// The project history's rules (ProjectHistory) that the editor's commands rest on: a command that fails
    /// is rolled back and leaves no step of its own, and a change made to the project past the history drops the
    /// steps it no longer describes.
    /// </summary>
    public sealed class ProjectHistoryTests
    {
        [Fact]
        public void A_failed_attempt_is_rolled_back_and_an_outside_change_clears_the_history()
        {
            var store = new MemoryProjectStore();
            var deferred = new QueuedActions();
            var history = new ProjectHistory(store, deferred);
            var model = new AsuProjectModel(history, ModelSettings.Default);
            var system = model.Systems.AddElement(SystemElementKind.System, null);
            deferred.Run();

            Assert.False(model.Attempt(() => model.Cabinets.Add(system) == null));
            Assert.Empty(model.Cabinets.All());
            Assert.True(history.CanUndo);
            history.Undo();
            Assert.Empty(model.Systems.Roots);
            history.Redo();
            Assert.False(history.CanRedo);

            model.Cabinets.Add(system);
            deferred.Run();
            Assert.True(history.CanUndo);

            store.Add<DbAsuCabinet>(cabinet => cabinet.Element = system);
            Assert.False(history.CanUndo);
            Assert.False(history.CanRedo);
        }
    }
}
