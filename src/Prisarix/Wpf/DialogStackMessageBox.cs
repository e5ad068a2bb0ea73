using System;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Utils;

namespace Prisarix.Wpf;

/// <summary>
/// A message for the user with an optional action link (e.g. "show the warnings log"): with a
/// link the message asks whether to follow it, and a Yes runs the link's action.
/// </summary>
[Component]
public sealed class DialogStackMessageBox : IDialogStackMessageBox
{
	private readonly IMessageBox _messageBox;

	public DialogStackMessageBox(IMessageBox messageBox)
	{
		Guard.ThrowIf.Argument.IsNull(messageBox, nameof(messageBox));
		_messageBox = messageBox;
	}

	/// <summary>
	/// In silent mode the message box answers OK, so a link's action is not run.
	/// </summary>
	public void Show(string text, string caption, MessageBoxImage icon = MessageBoxImage.None, string actionLinkText = null,
		Action onActionLink = null)
	{
		if (string.IsNullOrEmpty(actionLinkText) || onActionLink == null)
		{
			_messageBox.Show(text ?? string.Empty, caption ?? string.Empty, MessageBoxButton.OK, icon);
			return;
		}

		var question = (text ?? string.Empty) + Environment.NewLine + Environment.NewLine + actionLinkText + "?";
		if (_messageBox.Show(question, caption ?? string.Empty, MessageBoxButton.YesNo, icon) == DialogResult.Yes)
		{
			onActionLink();
		}
	}
}
