/*
 * Closes the open workspace when the application quits; unlike the user close command, it does not
 * check for a running command first.
 */
using Prisarix.Studio.Core.UI.Commands;
using Prisarix.Studio.Solution;
using Prisarix.Studio.Tree;

namespace Prisarix.Studio.Core.Solution.Commands
{
    public sealed class CloseSolutionOnQuitCommand : SolutionCommand
    {
        public override bool Enabled => ((IPersistent)Studio.Instance.Workspace).IsOpened;

        public override void Do()
        {
            Workspace workspace = Target as Workspace;
            workspace.Close();
        }
    }
}
