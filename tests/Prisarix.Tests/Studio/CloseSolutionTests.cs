using System;
using System.Collections.Generic;
using Moq;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Studio.Core.Core;
using Prisarix.Studio.Core.Solution.Commands;
using Prisarix.Studio.Solution;
using Xunit;

namespace Prisarix.Tests.Studio
{
    /// <summary>
    /// Closing the solution through the Studio's command (CloseSolutionCommand over the ActiveCommandChecker that
    /// follows the CAD's command start and end): it is enabled while a solution is open, refuses to close while a CAD
    /// command runs, asks to save a solution with unsaved changes (its save form is not built under Mono) and closes a
    /// saved solution once the command has ended (the workspace's Closing and Closed events fire). A new solution is
    /// opened by Workspace.Create, which then shows the main window's Solution Explorer bar: no bar is declared here and
    /// the main window is not built under Mono, so it stops there, open and not yet saved.
    /// </summary>
    [Collection(nameof(StudioSolutionTests))]
    public sealed class CloseSolutionTests
    {
        private readonly StudioStart _start;

        public CloseSolutionTests(StudioStart start) => _start = start;

        [Fact]
        public void The_solution_is_not_closed_while_a_cad_command_runs_and_is_closed_after_it()
        {
            var cad = new Mock<ICadCommandChecker>();
            var command = new CloseSolutionCommand(new ActiveCommandChecker(cad.Object));
            var workspace = (Workspace)_start.Studio.Workspace;
            Assert.False(command.Enabled);

            var stop = Assert.Throws<NullReferenceException>(() => workspace.Create());
            Assert.Contains("ShowExplorer", stop.StackTrace);
            Assert.True(command.Enabled);

            var events = new List<string>();
            _start.Studio.Events.WorkspaceEvents.Closing += w => events.Add("closing " + workspace.Projects.Count);
            _start.Studio.Events.WorkspaceEvents.Closed += w => events.Add("closed");
            cad.Raise(c => c.StartCommandEvent += null, EventArgs.Empty);
            command.Do();
            Assert.True(workspace.IsOpened);
            Assert.Empty(events);

            cad.Raise(c => c.EndCommandEvent += null, EventArgs.Empty);
            var ask = Assert.ThrowsAny<Exception>(() => command.Do());
            Assert.Contains("WorkspaceSaveForm", ask.StackTrace);
            Assert.True(workspace.IsOpened);
            Assert.Empty(events);

            workspace.IsDirty = false; // as its save leaves it (the save writes to the main window's status line)
            command.Do();
            Assert.False(workspace.IsOpened);
            Assert.Equal(new[] { "closing 0", "closed" }, events);
            Assert.False(command.Enabled);
        }
    }
}
