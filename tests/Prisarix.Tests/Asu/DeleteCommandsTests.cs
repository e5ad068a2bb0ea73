/*
 * Drives delete and undo through the shell commands over a real project history and model. The
 * history queues deferred work that is applied only when the test runs the queue, so each step is
 * followed by deferred.Run() before the model is read. The confirmation dialog records each
 * question and returns the current answer, first no and then yes. The selection holds two element
 * rows under one system and records each rebuild the commands ask for.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Moq;
using Prisarix.ASU.Core.ProjectModel;
using Prisarix.ASU.Core.ProjectModel.Settings;
using Prisarix.ASU.Core.ProjectModel.Tables;
using Prisarix.ASU.Core.ProjectModel.Undo;
using Prisarix.ASU.ProjectEditor.Roles;
using Prisarix.ASU.ProjectEditor.Shell;
using Prisarix.ASU.ProjectEditor.Systems;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.Studio.Tree;
using Xunit;

namespace Prisarix.Tests.Asu
{
    /// <summary>
    /// The project editor shell's delete and undo (DeleteCommands and HistoryCommands) on rows of the systems
    /// tree: the selected elements go after one confirmation, with their cabinets, as one step of the history that
    /// the tree rebuilds at their parent, and one undo brings them all back; a refused confirmation deletes nothing.
    /// The tree's selection is a stand-in over the editor's own element rows.
    /// </summary>
    public sealed class DeleteCommandsTests
    {
        [Fact]
        public void Selected_elements_are_deleted_after_one_confirmation_as_one_step_that_one_undo_takes_back()
        {
            // Holds the work the history defers until Run is called.
            var deferred = new QueuedActions();
            var history = new ProjectHistory(new MemoryProjectStore(), deferred);
            var model = new AsuProjectModel(history, ModelSettings.Default);
            var system = model.Systems.AddElement(SystemElementKind.System, null);
            var first = model.Systems.AddElement(SystemElementKind.FunctionalSubsystem, system);
            var second = model.Systems.AddElement(SystemElementKind.FunctionalSubsystem, system);
            model.Cabinets.Add(first);
            // Applies the setup's queued work, so the starting state has two subsystems and one
            // cabinet.
            deferred.Run();
            // The confirmation's answer, switched to true before the second delete.
            var answer = false;
            var questions = new List<string>();
            var dialogs = new Mock<IEditorDialogs>();
            dialogs.Setup(d => d.Confirm(It.IsAny<string>())).Returns<string>(question => { questions.Add(question); return answer; });
            var rows = new RowServices(model, dialogs.Object, null);
            var selection = new Selection(new SystemElementTreeItem(first, rows), new SystemElementTreeItem(second, rows));
            var delete = new DeleteCommands(history, dialogs.Object, selection);
            var undo = new HistoryCommands(history, dialogs.Object, selection);

            Assert.True(delete.DeleteCommand.CanExecute(null));
            // Refused: one question asked and both subsystems still in place.
            delete.DeleteSelected();
            Assert.Single(questions);
            Assert.Equal(2, model.Systems.ChildrenOf(system).Length);

            answer = true;
            delete.DeleteSelected();
            // The deletion reaches the model only once the queue runs.
            deferred.Run();
            // Exactly one more question, one for both selected rows.
            Assert.Equal(2, questions.Count);
            Assert.Empty(model.Systems.ChildrenOf(system));
            Assert.Empty(model.Cabinets.All());
            // One rebuild, only at the parent system's key.
            Assert.Equal(new TreeRowKey[] { system.Key() }, selection.Rebuilt.Single());

            Assert.True(undo.UndoCommand.CanExecute(null));
            // One undo, followed by the queue, brings both elements back in their earlier order
            // along with the cabinet.
            undo.Undo();
            deferred.Run();
            Assert.Equal(new[] { first.DbId, second.DbId }, model.Systems.ChildrenOf(system).Select(element => element.DbId));
            Assert.Single(model.Cabinets.All());
            Assert.True(undo.RedoCommand.CanExecute(null));
        }

        // The systems tab's tree as the commands see it: the selected rows, and the trees the commands rebuild.
        private sealed class Selection : IEditorSelection
        {
            private readonly ImmutableArray<IProjectRow> _rows;

            public Selection(params IProjectRow[] rows) => _rows = rows.ToImmutableArray();

            /// <summary>
            /// Each key set passed to Rebuild, in call order.
            /// </summary>
            public List<ImmutableArray<TreeRowKey>> Rebuilt { get; } = new List<ImmutableArray<TreeRowKey>>();
            public IProjectRow SelectedRow => _rows[0];
            public ImmutableArray<IItem> SelectedItems => _rows.Cast<IItem>().ToImmutableArray();
            public ImmutableArray<IProjectRow> SelectedRows => _rows;
            public void Rebuild(ImmutableArray<TreeRowKey> keys) => Rebuilt.Add(keys);
            /// <summary>
            /// No rows above any row, so nothing beyond the deleted rows' parent is rebuilt.
            /// </summary>
            public ImmutableArray<TreeRowKey> RowsAbove(IProjectRow row) => ImmutableArray<TreeRowKey>.Empty;
            public void Show(TreeRowKey key) => throw new NotSupportedException();
            public void ShowInProject(TreeRowKey key) => throw new NotSupportedException();
            public IItem Find(TreeRowKey key) => throw new NotSupportedException();
            public void Select(IItem row) => throw new NotSupportedException();
            public void Refresh() => throw new NotSupportedException();
            public void ShowTrees(ImmutableArray<TreeRowKey> keys) => throw new NotSupportedException();
            public void Reveal(TreeRowKey key) => throw new NotSupportedException();
        }
    }
}
