/*
 * Asks the user for one file to save, limited by a filter string.
 */
namespace Prisarix.Platform.UI.CommonDialogs;

public interface ISaveFileDialogService
{
	string SelectSingleFile(string filter);
}
