/*
 * Exercises cabinets through AsuProjectModel over a ProjectHistory kept in memory. Deferred work
 * is queued in QueuedActions and flushed with Run after each change, so the checks see its
 * results. One test adds two cabinets, renames one, and steps the history back and forward. The
 * other drives the position through CabinetProperties, with a mocked dialog service that records
 * each warning.
 */
using System.Collections.Generic;
using System.Linq;
using Moq;
using Prisarix.ASU.Core.ProjectModel;
using Prisarix.ASU.Core.ProjectModel.Settings;
using Prisarix.ASU.Core.ProjectModel.Undo;
using Prisarix.ASU.ProjectEditor.Cabinets;
using Prisarix.ASU.ProjectEditor.Localization;
using Prisarix.ObjectLib.ASU.Db.Project;
using Xunit;

namespace Prisarix.Tests.Asu
{
    /// <summary>
    /// The project's cabinets (ProjectCabinets) as the add-in opens the model: over the project history, whose steps the
    /// editor's undo and redo replay; and the cabinet's position as the editor's property grid sets it (Prisarix.ASU.ProjectEditor).
    /// </summary>
    public sealed class ProjectCabinetsTests
    {
        private readonly QueuedActions _deferred = new QueuedActions();
        private readonly ProjectHistory _history;
        private readonly AsuProjectModel _model;
        private readonly DbAsuSystemElement _system;

        public ProjectCabinetsTests()
        {
            _history = new ProjectHistory(new MemoryProjectStore(), _deferred);
            _model = new AsuProjectModel(_history, ModelSettings.Default);
            // The system element is the parent every cabinet is added to; Run flushes the work its
            // creation queued.
            _system = _model.Systems.AddElement(SystemElementKind.System, null);
            _deferred.Run();
        }

        [Fact]
        public void Cabinets_added_to_a_system_get_their_own_positions_and_a_rename_and_an_add_are_undone_and_redone_step_by_step()
        {
            var first = Added();
            var second = Added();
            // The second cabinet's given position is kept so it can be compared after the rename
            // is undone.
            string numbered = second.Position;
            Assert.NotEqual(first.Position, numbered);

            Assert.True(_model.Attempt(() => _model.Cabinets.SetPosition(second, "AK-9")));
            _deferred.Run();
            Assert.Equal(new[] { first.Position, "AK-9" }, Positions());

            // The first Undo takes back the rename, and the second takes back the add of the
            // second cabinet. Redo restores that add with the same DbId and the position it was
            // first given, not the undone rename.
            _history.Undo();
            Assert.Equal(new[] { first.Position, numbered }, Positions());
            _history.Undo();
            Assert.Equal(new[] { first.Position }, Positions());
            _history.Redo();
            var back = _model.Cabinets.All().Last();
            Assert.Equal(second.DbId, back.DbId);
            Assert.Equal(numbered, back.Position);
        }

        [Fact]
        public void The_property_grid_refuses_a_position_another_cabinet_holds_in_any_case_or_the_black_box_name_with_a_warning()
        {
            var first = Added();
            var second = Added();
            var warnings = new List<string>();
            var dialogs = new Mock<ICabinetDialogs>();
            dialogs.Setup(d => d.ShowWarning(It.IsAny<string>())).Callback<string>(warnings.Add);
            var contents = _model.Cabinets.Layout().Cabinets.Single(c => c.Cabinet.DbId == second.DbId);
            var properties = new CabinetProperties(contents, _model, dialogs.Object);
            string own = second.Position;

            // This text differs from the first cabinet's position only in case and surrounding
            // spaces, yet it is refused. So positions are compared trimmed and without regard to
            // case.
            properties.Position = " " + first.Position.ToLowerInvariant() + " ";
            properties.Position = BlackBoxName.Text;
            Assert.Equal(own, second.Position);
            Assert.Equal(2, warnings.Count);
            // The first warning quotes the clashing position in the lower case it was entered in.
            Assert.Contains(first.Position.ToLowerInvariant(), warnings[0]);

            // A free position is stored trimmed and raises no further warning.
            properties.Position = " AK-9 ";
            Assert.Equal("AK-9", second.Position);
            Assert.Equal(2, warnings.Count);
        }

        private DbAsuCabinet Added()
        {
            // The lambda stores the new cabinet in this captured local and returns true only when
            // Add returned one. The assert requires Attempt to report that success.
            DbAsuCabinet cabinet = null;
            Assert.True(_model.Attempt(() => (cabinet = _model.Cabinets.Add(_system)) != null));
            _deferred.Run();
            return cabinet;
        }

        private string[] Positions() => _model.Cabinets.All().Select(cabinet => cabinet.Position).ToArray();
    }
}
