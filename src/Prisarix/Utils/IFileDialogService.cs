/*
 * Shows a file dialog with a starting name, default extension and filter, and returns a path
 * string.
 */
namespace Prisarix.Utils;

public interface IFileDialogService
{
	string Show(string fileName, string defaultExt, string filter);
}
