using Prisarix.Acad.CadContextMenu;

namespace Prisarix.CAE.CadContextMenu.ImportRoomsCommand
{
	/// <summary>
	/// The context menu entry of a floor contour that imports its rooms from a product of the collaboration server.
	/// </summary>
	public interface IImportRoomsFromEvosContextMenuCommand : ICommandBuilder
	{
	}
}
