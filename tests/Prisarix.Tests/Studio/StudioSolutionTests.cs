using System;
using System.IO;
using System.Reflection;
using Prisarix.CAE.Project;
using Prisarix.Studio;
using Prisarix.Studio.Core.Core;
using Prisarix.Studio.Solution;
using Xunit;

namespace Prisarix.Tests.Studio
{
    /// <summary>
    /// The Studio started as the program does (StudioFactory over StudioCoreProvider, which creates and
    /// starts the Studio and hands it to the static facade), and a project opened into its workspace as an edition
    /// joins it: the CAE application, handed the Studio, checks every project file the workspace adds
    /// (Workspace.AddFromFile asks OnValidateProjectFile), so a project of another edition, or one without a type, is
    /// refused before it is read. An SCS project passes: the library's plug-in has registered the SCS project type, so
    /// the workspace makes the project and has it read its file, and the project writes its progress to the Studio's
    /// main window (its status line). Under Mono that window (a WPF window) is not built, so the read stops there and
    /// no project is added; the solution's own save and open stop the same way.
    /// </summary>
    [Collection(nameof(StudioSolutionTests))]
    public sealed class StudioSolutionTests
    {
        private readonly StudioStart _start;

        public StudioSolutionTests(StudioStart start) => _start = start;

        [Fact]
        public void The_started_studio_refuses_projects_of_another_edition_when_its_workspace_opens_them()
        {
            string folder = Path.Combine(Path.GetTempPath(), "prisarix-solution-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            IWorkspace workspace = null;
            try
            {
                Prisarix.Studio.Core.IStudio studio = new StudioFactory(new StudioCoreProvider()).Create();
                Assert.Same(_start.Studio, studio);
                Assert.Same(studio, Prisarix.Studio.Studio.Instance);
                workspace = studio.Workspace;
                new CaeApplication().Studio = studio;

                Assert.Throws<ProjectTypeException>(() => workspace.AddFromFile(Project(folder, "el", "Электрика")));
                Assert.Throws<ProjectTypeException>(() => workspace.AddFromFile(Project(folder, "none", null)));
                Assert.NotNull(studio.PrjTypes["СКС"]);
                Assert.Null(studio.MainForm);
                var stop = Assert.Throws<NullReferenceException>(() => workspace.AddFromFile(Project(folder, "scs", "СКС")));
                Assert.Contains("TryDeserialize", stop.StackTrace);
                Assert.Null(workspace.AddFromFile(Path.Combine(folder, "missing.csproj")));
                Assert.Equal(0, workspace.Projects.Count);
            }
            finally
            {
                workspace?.GetType().GetField("OnValidateProjectFile", BindingFlags.Instance | BindingFlags.NonPublic)!
                    .SetValue(workspace, null);
                Directory.Delete(folder, true);
            }
        }

        private static string Project(string folder, string name, string type)
        {
            string path = Path.Combine(folder, name + ".csproj");
            File.WriteAllText(path, type == null ? "<Project Name=\"" + name + "\" />"
                : "<Project Type=\"" + type + "\" Name=\"" + name + "\" />");
            return path;
        }
    }

    /// <summary>
    /// The tests of the process's one Studio (started once, see <see cref="StudioStart"/>, which sets the platform's
    /// container): they run alone.
    /// </summary>
    [CollectionDefinition(nameof(StudioSolutionTests), DisableParallelization = true)]
    public sealed class StudioSolutionTestsCollection : ICollectionFixture<StudioStart>
    {
    }
}
