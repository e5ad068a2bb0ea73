/*
 * Closes the open workspace when the user asks. It refuses while another command is still running
 * and shows a message box instead.
 */
using System.Windows;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Core.Core;
using Prisarix.Studio.Core.Localization;
using Prisarix.Studio.Core.UI.Commands;
using Prisarix.Studio.Solution;
using Prisarix.Studio.Tree;

namespace Prisarix.Studio.Core.Solution.Commands
{
    public sealed class CloseSolutionCommand : SolutionCommand
    {
        private readonly IActiveCommandChecker _activeCommandChecker;

        public CloseSolutionCommand(IActiveCommandChecker activeCommandChecker)
        {
            Guard.ThrowIf.Argument.IsNull(activeCommandChecker, nameof(activeCommandChecker));
            _activeCommandChecker = activeCommandChecker;
        }

        /// <summary>
        /// Available only while the workspace is open.
        /// </summary>
        public override bool Enabled => ((IPersistent)Studio.Instance.Workspace).IsOpened;

        public override void Do()
        {
            // Closing is blocked while the checker reports an active command, so the workspace is
            // not closed under a running operation.
            if (_activeCommandChecker.IsCommandActive)
            {
                MessageBox.Show(StudioCoreLocalizationDictionary.SolutionIsActiveMessage.GetLocalizedString());
                return;
            }
            // The workspace is taken from Target with an as cast.
            Workspace workspace = Target as Workspace;
            workspace.Close();
        }
    }
}
