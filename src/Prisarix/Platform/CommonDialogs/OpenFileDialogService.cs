using System.Windows.Forms;
using Prisarix.Platform.FormExtension;
using Prisarix.Utils;

namespace Prisarix.Platform.CommonDialogs;

/// <summary>
/// Asks the user for one existing file, with the dialog above the current window of the dialog stack.
/// </summary>
[Component]
public sealed class OpenFileDialogService : IOpenFileDialogService
{
	private readonly IDialogStack _dialogStack;

	public OpenFileDialogService(IDialogStack dialogStack)
	{
		Guard.ThrowIf.Argument.IsNull(dialogStack, nameof(dialogStack));
		_dialogStack = dialogStack;
	}

	/// <summary>
	/// The chosen file's full path; null when the user cancels.
	/// </summary>
	public string SelectSingleFile(string filter)
	{
		using var dialog = new OpenFileDialog
		{
			Multiselect = false,
			CheckFileExists = true
		};
		if (!string.IsNullOrEmpty(filter))
		{
			dialog.Filter = filter;
		}

		return dialog.ShowDialogOnOwner(_dialogStack) == System.Windows.Forms.DialogResult.OK ? dialog.FileName : null;
	}
}
