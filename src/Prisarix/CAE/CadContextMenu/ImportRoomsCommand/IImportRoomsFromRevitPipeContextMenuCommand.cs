using Prisarix.Acad.CadContextMenu;

namespace Prisarix.CAE.CadContextMenu.ImportRoomsCommand
{
	/// <summary>
	/// The context menu entry of a floor contour that imports its rooms from the model Revit sends through the exchange pipe.
	/// </summary>
	public interface IImportRoomsFromRevitPipeContextMenuCommand : ICommandBuilder
	{
	}
}
