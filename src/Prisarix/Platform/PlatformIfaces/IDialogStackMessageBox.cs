/*
 * Shows a message with a caption and icon, optionally adding a link text and its action.
 */
using System;

namespace Prisarix.Platform.PlatformIfaces;

public interface IDialogStackMessageBox
{
	void Show(string text, string caption, MessageBoxImage icon = MessageBoxImage.None, string actionLinkText = null,
		Action onActionLink = null);
}
