using System;
using System.IO;
using Prisarix.Studio.Core.Solution.Commands;
using Prisarix.Studio.Utils;
using Xunit;

namespace Prisarix.Tests.Studio
{
    /// <summary>
    /// The recent projects (RecentProjectCommand over History): an opened solution goes to the top of
    /// the list, once whatever its case, the list keeps the newest entries only, and the last project is the top one.
    /// </summary>
    public sealed class RecentProjectsTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "prisarix-history-" + Guid.NewGuid().ToString("N"));
        private readonly string _before = History.HistoryDir;

        public RecentProjectsTests() => History.HistoryDir = _folder;

        [Fact]
        public void An_opened_solution_goes_to_the_top_once_and_the_list_keeps_the_newest()
        {
            Assert.Null(RecentProjectCommand.GetLastProject());

            History.Add("RecentProjects", @"C:\p\a.csw", 3);
            History.Add("RecentProjects", @"C:\p\b.csw", 3);
            History.Add("RecentProjects", @"C:\p\c.csw", 3);
            History.Add("RecentProjects", @" C:\P\A.CSW", 3);
            History.Add("RecentProjects", @"C:\p\d.csw", 3);

            Assert.Equal(new[] { @"C:\p\d.csw", @" C:\P\A.CSW", @"C:\p\c.csw" }, History.Load("RecentProjects"));
            Assert.Equal(@"C:\p\d.csw", RecentProjectCommand.GetLastProject());

            History.Remove("RecentProjects", @"C:\p\d.csw");
            Assert.Equal(@" C:\P\A.CSW", RecentProjectCommand.GetLastProject());
        }

        public void Dispose()
        {
            History.HistoryDir = _before;
            if (Directory.Exists(_folder))
            {
                Directory.Delete(_folder, true);
            }
        }
    }
}
