using Prisarix.Studio.Core;
using Prisarix.Studio.Forms;

namespace Prisarix.Studio.Solution
{
    public sealed partial class WorkspaceExtension
    {
        /// <summary>
        /// A value changed in the properties pane belongs to the active document (or, with none,
        /// the active project), which then has changes to save.
        /// </summary>
        private static void PropertyGrid_PropertyValueChanged(object sender, PropertyGridValueChangedEventArgs e)
        {
            var studio = Core.Studio.Instance;
            if (studio == null)
            {
                return;
            }

            if (studio.ActiveDocument is { } document)
            {
                document.SetDirty();
            }
            else if (studio.ActiveProject is Tree.IPersistent project)
            {
                project.SetDirty();
            }
        }
    }
}
