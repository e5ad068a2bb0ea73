using Prisarix.Acad.CadContextMenu;

namespace Prisarix.CAE.CadContextMenu.ImportRoomsCommand
{
	/// <summary>
	/// The context menu entry of a floor contour that imports its rooms from an IFC file.
	/// </summary>
	public interface IImportFloorFromIfcContextMenuCommand : ICommandBuilder
	{
	}
}
