/*
 * Shows the standard folder picker over the current top dialog from the injected dialog stack. The
 * two shorter overloads pass null for the description and start path. The folder creation button
 * is hidden, and an empty description or start path keeps the dialog's own default.
 */
using Prisarix.Platform.FormExtension;
using System.Windows.Forms;
using Prisarix.Platform.Platform;

namespace Prisarix.Utils
{
    [ComponentAttribute]
    internal class FolderBrowserDialogService : IFolderBrowserDialog
    {
        private readonly IDialogStack _dialogStack;

        public FolderBrowserDialogService(IDialogStack dialogStack)
        {
            // The dialog stack is required, since each call uses it to find the owner window.
            Guard.ThrowIf.Argument.IsNull(dialogStack, nameof(dialogStack));
            _dialogStack = dialogStack;
        }

        public bool ShowDialog(out string path)
        {
            return ShowDialog(null, null, out path);
        }

        public bool ShowDialog(string initPath, out string path)
        {
            return ShowDialog(null, initPath, out path);
        }

        public bool ShowDialog(string description, string initPath, out string path)
        {
            using var dialog = new FolderBrowserDialog();
            dialog.ShowNewFolderButton = false;
            if (!string.IsNullOrEmpty(description))
            {
                dialog.Description = description;
            }
            if (!string.IsNullOrEmpty(initPath))
            {
                dialog.SelectedPath = initPath;
            }
            var res = dialog.ShowDialogOnOwner(_dialogStack) == DialogResult.OK;
            // The path is returned even when the user cancels, so callers must check the result
            // first.
            path = dialog.SelectedPath;
            return res;
        }
    }
}
