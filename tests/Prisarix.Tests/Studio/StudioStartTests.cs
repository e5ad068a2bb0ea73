using System.Linq;
using System.Reflection;
using Prisarix.SCS;
using Prisarix.Studio.Attributes;
using Prisarix.Studio.Core;
using Prisarix.Studio.Core.Core;
using Prisarix.Studio.Solution;
using Prisarix.Studio.Tree;
using Xunit;

namespace Prisarix.Tests.Studio
{
    /// <summary>
    /// The Studio's start (Studio.Start: PlugInSystem.LoadPlugins, then each extension's OnStartUp) with the plug-in
    /// that the library declares: the plug-in is loaded with the extensions in the declared order and connected, the
    /// Studio's WorkspaceExtension registers the project and document types of the plug-in's assembly
    /// (InstallAssembly) and relates documents to views at start-up, and a new project of a registered type gets its
    /// project object (what the workspace's AddNew requires before it saves the project). The main window (WPF) is
    /// not built under Mono: its extension's connect is what the start logs, and the new project's save, which writes
    /// its progress to that window, stops there.
    /// </summary>
    [Collection(nameof(StudioSolutionTests))]
    public sealed class StudioStartTests
    {
        private readonly StudioStart _start;

        public StudioStartTests(StudioStart start) => _start = start;

        [Fact]
        public void The_start_loads_the_declared_plug_in_and_registers_its_project_and_document_types()
        {
            IStudio studio = _start.Studio;
            IPlugIn plugIn = Assert.Single(studio.PlugIns.PlugIns);
            Assembly library = typeof(PlugInSystem).Assembly;
            Assert.Same(library, plugIn.Assembly);
            Assert.Equal(library.GetCustomAttribute<AddInAttribute>().Types, plugIn.Extensions.Select(e => e.GetType()));

            // the workspace's type first, then one type for each product's project class
            Assert.Same(Workspace.WorkspaceType, studio.PrjTypes.First());
            Assert.Equal(new[] { "АСУ", "ОПС", "Отопление", "СКС", "Электрика" },
                studio.PrjTypes.Skip(1).Select(t => ((IItem)t).Name).OrderBy(n => n, System.StringComparer.Ordinal));
            Assert.Same(typeof(ScsProject), ((PrjType)studio.PrjTypes["СКС"]).Object);

            // the any-file type last; every document type of the plug-in shows in a view (its own or the default one)
            var documentTypes = studio.DocTypes.ToList();
            Assert.IsType<AnyFileDocumentType>(documentTypes.Last());
            Assert.True(documentTypes.Count > 1);
            Assert.All(documentTypes.Take(documentTypes.Count - 1), t => Assert.NotEqual(0, t.ViewTypes.Count));

            var project = (IProject)studio.PrjTypes["СКС"].Create();
            project.Create();
            Assert.IsType<ScsProject>(project.Object);
            Assert.True(project.IsOpened);
            // the workspace's new project, so made, goes on to its save, which writes its progress to the main window
            var stop = Assert.Throws<System.NullReferenceException>(() =>
                studio.Workspace.AddNew(studio.PrjTypes["СКС"], System.IO.Path.Combine(System.IO.Path.GetTempPath(), "new.csp")));
            Assert.Contains("Serialize", stop.StackTrace);
            Assert.Equal(0, studio.Workspace.Projects.Count);

            Assert.Null(studio.MainForm);
            Assert.Contains(_start.Logged, logged => logged.Contains("UIExtension.OnConnect"));
        }
    }
}
