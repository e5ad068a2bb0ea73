using System.Windows;
using System.Windows.Interop;
using Prisarix.ASU.Core.ProjectModel;
using Prisarix.ASU.ProjectEditor.Shell;
using Prisarix.Data;

namespace Prisarix.ASU.ProjectEditor.Composition
{
    public sealed partial class ProjectEditorWindowService
    {
        /// <summary>
        /// Builds the editor over the model <paramref name="model"/> and the database <paramref name="target"/>, and
        /// its window, owned by the drawing's main window. The dialogs look their owner up when they open, so they
        /// sit over the editor window once it exists.
        /// </summary>
        private (AsuEditorProduct Product, ProjectEditorWindow Window) Build(AsuProjectModel model, IDataSource target)
        {
            ProjectEditorWindow? window = null;
            var sources = new AsuEditorSources(
                model,
                EditorDialogSet.For(() => window!, target),
                new AfterClickMenuCommandRunner(_deferred),
                _documents,
                _checkSettings,
                _plans(),
                _cables(),
                () => _viewers.Resolve(),
                _guideMemory);
            var product = AsuEditorProduct.Open(sources);
            window = new ProjectEditorWindow(product.Window);
            // The drawing's window owns the editor, so the editor stays above it and closes with it.
            new WindowInteropHelper(window).Owner = _engProjectService.GetCadWindowHandle();
            return (product, window);
        }
    }
}
