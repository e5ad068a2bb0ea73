/*
 * Shows the shared open-file dialog with the workspace type as the only candidate, then opens the
 * chosen file as the current workspace. The returned type is discarded because only one type is
 * offered.
 */
using Prisarix.Studio.Core.UI.Commands;
using Prisarix.Studio.Solution;
using Prisarix.Studio.Tree;
using System.Windows.Forms;

namespace Prisarix.Studio.Core.Solution.Commands
{
    public sealed class OpenSolutionCommand : SolutionCommand
    {
        public override bool Enabled => true;

        public override void Do()
        {
            DialogResult ret = OpenFileCommand.ShowOpenFileDialog(
                new object[] { Workspace.WorkspaceType },
                null,
                out _,
                out string path
            );
            if (ret != DialogResult.OK)
            {
                return;
            }
            ((IPersistent)Studio.Instance.Workspace).Open(path);
        }
    }
}
