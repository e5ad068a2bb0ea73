namespace Prisarix.CAE.CadCommand.Commands.ImportRooms.Interfaces;

/// <summary>
/// Imports the rooms of a floor from an IFC file.
/// </summary>
public interface IImportRoomsFromIfcCommand : IImportRoomsCommand
{
}
