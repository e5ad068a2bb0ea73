/*
 * Save and open file dialogs that return whether the user confirmed and give the chosen file
 * through an out parameter, with an optional default name and start folder.
 */
namespace Prisarix.Utils;

public interface IFileDialog
{
	bool ShowSaveDialog(out string fileName, string filter, string defaultName = null, string initialDir = null);

	/// <summary>
	/// Also gives which entry of the filter was chosen.
	/// </summary>
	bool ShowSaveDialog(out string fileName, out int choosenFilter, string filter, string defaultName = null,
		string initialDir = null);

	bool ShowOpenDialog(out string fileName, string filter, string defaultName = null, string initialDir = null);
}
