using System;
using System.Collections.Generic;
using System.IO;
using Moq;
using Prisarix.Platform.FormExtension;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Studio.Core.Solution.Commands;
using Prisarix.Studio.UI;
using Prisarix.Studio.Utils;
using Prisarix.Tests.Host;
using Xunit;

namespace Prisarix.Tests.Studio
{
    /// <summary>
    /// A recent solution chosen in the Studio's menu (RecentProjectCommand, bound to a menu item "&amp;N path"): a
    /// solution whose file is gone is dropped from the recent list instead of opened; one that exists is opened by the
    /// workspace, whose reading writes its progress to the main window's status line. Under Mono that window is not
    /// built, so the open is reported as failed (a message), the workspace stays closed and the list is unchanged.
    /// </summary>
    [Collection(nameof(StudioSolutionTests))]
    public sealed class RecentProjectCommandTests : IDisposable
    {
        private readonly StudioStart _start;
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "prisarix-recent-" + Guid.NewGuid().ToString("N"));
        private readonly string _history = History.HistoryDir;

        public RecentProjectCommandTests(StudioStart start)
        {
            _start = start;
            Directory.CreateDirectory(_folder);
            History.HistoryDir = _folder;
        }

        [Fact]
        public void A_gone_solution_is_dropped_from_the_list_and_an_existing_one_is_opened_by_the_workspace()
        {
            string gone = Path.Combine(_folder, "old place", "gone.csw");
            string kept = Path.Combine(_folder, "kept.csw");
            File.WriteAllText(kept, "<Solution Name=\"kept\"><Projects /></Solution>");
            History.Add("RecentProjects", kept, 5);
            History.Add("RecentProjects", gone, 5);
            var shown = new List<string>();
            _start.Container.Setup(c => c.Resolve<IMessageBox>()).Returns(new HostServices.Messages(shown));

            var command = new RecentProjectCommand { Control = MenuItem("&1 " + gone) };
            command.Do();
            Assert.Equal(new[] { kept }, History.Load("RecentProjects"));
            Assert.Empty(shown);

            command.Control = MenuItem("&1 " + kept);
            command.Do();
            Assert.Contains("not set to an instance", Assert.Single(shown));
            Assert.False(_start.Studio.Workspace.IsOpened);
            Assert.Equal(new[] { kept }, History.Load("RecentProjects"));
        }

        private static ICommandControl MenuItem(string text)
        {
            var item = new Mock<ICommandControl>();
            item.As<IControl>().Setup(c => c.Text).Returns(text);
            return item.Object;
        }

        public void Dispose()
        {
            History.HistoryDir = _history;
            Directory.Delete(_folder, true);
        }
    }
}
