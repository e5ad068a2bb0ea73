using System.Windows.Forms;
using Prisarix.Platform.FormExtension;
using Prisarix.Utils;

namespace Prisarix.Platform.CommonDialogs;

/// <summary>
/// Asks the user for a folder, with the dialog above the current window of the dialog stack.
/// </summary>
[Component]
public sealed class FolderPickerDialogService : IFolderBrowserDialogService
{
	private readonly IDialogStack _dialogStack;

	public FolderPickerDialogService(IDialogStack dialogStack)
	{
		Guard.ThrowIf.Argument.IsNull(dialogStack, nameof(dialogStack));
		_dialogStack = dialogStack;
	}

	/// <summary>
	/// The chosen folder; null when the user cancels (the only way the string result can tell it).
	/// </summary>
	public string GetFolder(string actionText, bool newFolderButton)
	{
		using var dialog = new FolderBrowserDialog
		{
			ShowNewFolderButton = newFolderButton
		};
		if (!string.IsNullOrEmpty(actionText))
		{
			dialog.Description = actionText;
		}

		return dialog.ShowDialogOnOwner(_dialogStack) == System.Windows.Forms.DialogResult.OK ? dialog.SelectedPath : null;
	}
}
