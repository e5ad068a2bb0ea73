/*
 * Shows a single-file open dialog with the given filter and returns the chosen path, or null if
 * the user does not confirm with OK.
 */
using System.Windows.Forms;
namespace Prisarix.CAE.RoomsAndFloors.RoomImportCommon;

public static class FileNameHelper
{
    public static string GetFileName(string filter)
    {
        using (var openFileDialog = new OpenFileDialog())
        {
            openFileDialog.Filter = filter;
            // FilterIndex is 1-based, so this preselects the first filter entry.
            openFileDialog.FilterIndex = 1;
            openFileDialog.RestoreDirectory = true;
            openFileDialog.Multiselect = false;

            if (openFileDialog.ShowDialog() == DialogResult.OK)
                return openFileDialog.FileName;
        }
        return null;
    }
}
