using System;
using System.IO;
using System.Reflection;
using Moq;
using Prisarix.CAE.Project;
using Prisarix.Platform.Platform;
using Prisarix.Studio;
using Prisarix.Studio.Core.Core;
using Prisarix.Studio.Solution;
using Prisarix.Studio.Utils;
using Xunit;

namespace Prisarix.Tests.Studio
{
    /// <summary>
    /// The Studio started as the program does (036's StudioFactory over 085's StudioCoreProvider, which creates and
    /// starts the Studio and hands it to the static facade), and a project opened into its workspace as an edition
    /// joins it: the CAE application, handed the Studio, checks every project file the workspace adds
    /// (Workspace.AddFromFile asks OnValidateProjectFile), so a project of another edition, or one without a type, is
    /// refused before it is read. Under Mono the Studio starts without its main window (a WPF window); the solution
    /// jobs past this check (new, save, open of the project) write their progress to that window, so they stop here.
    /// </summary>
    [Collection(nameof(StudioSolutionTests))]
    public sealed class StudioSolutionTests
    {
        private static readonly FieldInfo ContainerField =
            typeof(CwPlatform).GetField("_container", BindingFlags.Static | BindingFlags.NonPublic)!;

        [Fact]
        public void The_started_studio_refuses_projects_of_another_edition_when_its_workspace_opens_them()
        {
            var container = new Mock<IContainer> { DefaultValue = DefaultValue.Mock };
            container.Setup(c => c.Resolve<IApplicationInformation>())
                .Returns(Mock.Of<IApplicationInformation>(a => a.ApplicationType == ApplicationTypeEnum.CaeCommunications));
            // the program's own switch: no splash screen at the start (its thread would outlive a quick start)
            string settings = Path.Combine(Path.GetDirectoryName(typeof(PlugInSystem).Assembly.Location)!, "settings.data");
            bool ownSettings = !File.Exists(settings);
            if (ownSettings)
            {
                File.WriteAllText(settings, "<Settings><NoSplash /></Settings>");
            }
            string folder = Path.Combine(Path.GetTempPath(), "prisarix-solution-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            var saved = ContainerField.GetValue(null);
            ContainerField.SetValue(null, container.Object);
            IWorkspace workspace = null;
            try
            {
                Prisarix.Studio.Core.IStudio studio = new StudioFactory(new StudioCoreProvider()).Create();
                Assert.Same(studio, Prisarix.Studio.Studio.Instance);
                workspace = studio.Workspace;
                new CaeApplication().Studio = studio;

                Assert.Throws<ProjectTypeException>(() => workspace.AddFromFile(Project(folder, "el", "Электрика")));
                Assert.Throws<ProjectTypeException>(() => workspace.AddFromFile(Project(folder, "none", null)));
                // an SCS project passes the check; no plug-in has registered the SCS project type here, so none is added
                Assert.Null(workspace.AddFromFile(Project(folder, "scs", "СКС")));
                Assert.Null(workspace.AddFromFile(Path.Combine(folder, "missing.csproj")));
                Assert.Equal(0, workspace.Projects.Count);
            }
            finally
            {
                ContainerField.SetValue(null, saved);
                workspace?.GetType().GetField("OnValidateProjectFile", BindingFlags.Instance | BindingFlags.NonPublic)!
                    .SetValue(workspace, null);
                Directory.Delete(folder, true);
                if (ownSettings)
                {
                    File.Delete(settings);
                }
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

    /// <summary>The test sets the platform's container and starts the process's one Studio: it runs alone.</summary>
    [CollectionDefinition(nameof(StudioSolutionTests), DisableParallelization = true)]
    public sealed class StudioSolutionTestsCollection
    {
    }
}
