/*
 * Asks the user for a folder, with a prompt text and an optional new-folder button.
 */
namespace Prisarix.Platform.CommonDialogs;

public interface IFolderBrowserDialogService
{
	string GetFolder(string actionText, bool newFolderButton);

}
