/*
 * Saves everything in the open workspace and shows a saving message in the status bar while it
 * works.
 */
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Studio.Core.Localization;
using Prisarix.Studio.Core.UI.Commands;
using Prisarix.Studio.Solution;
using Prisarix.Studio.Tree;
using System.IO;
using System.Threading;

namespace Prisarix.Studio.Core.Solution.Commands
{
    public sealed class SaveAllCommand : SolutionCommand
    {
        private readonly IMessageBox _messageBox;

        public SaveAllCommand(IMessageBox messageBox)
        {
            Guard.ThrowIf.Argument.IsNull(messageBox, nameof(messageBox));
            this._messageBox = messageBox;
        }

        public override bool Enabled => ((IPersistent)Studio.Instance.Workspace).IsOpened;

        public override void Do()
        {
            IWorkspace _workspace = Studio.Instance.Workspace;
            Studio.Instance.MainForm.Status.Message = StudioCoreLocalizationDictionary.Saving.GetLocalizedString();
            // Only a missing directory is caught and shown as an error box; any other exception
            // propagates and leaves the status message set.
            try
            {
                _workspace.SaveAll();
            }
            catch (DirectoryNotFoundException)
            {
                _messageBox.Show(StudioCoreLocalizationDictionary.DirectoryNotFoundMessage.GetLocalizedString(),
                    PlatformLocalizationDictionary.Error,
                    MessageBoxButton.OK,
                    MessageBoxImage.Error);
            }
            // Keeps the saving message visible for one second before clearing it; the calling
            // thread is blocked for that time.
            Thread.Sleep(1000);
            Studio.Instance.MainForm.Status.Message = string.Empty;
        }
    }
}
