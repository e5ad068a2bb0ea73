/*
 * Folder picker that returns whether a folder was chosen and gives its path, optionally starting
 * from a given one.
 */
namespace Prisarix.Utils;

public interface IFolderBrowserDialog
{
	bool ShowDialog(out string path);

	bool ShowDialog(string initPath, out string path);
}
