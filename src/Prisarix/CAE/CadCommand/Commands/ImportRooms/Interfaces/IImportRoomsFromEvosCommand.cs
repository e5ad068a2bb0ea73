namespace Prisarix.CAE.CadCommand.Commands.ImportRooms.Interfaces;

/// <summary>
/// Imports the rooms of a floor from a product of the collaboration server.
/// </summary>
public interface IImportRoomsFromEvosCommand : IImportRoomsCommand
{
}
