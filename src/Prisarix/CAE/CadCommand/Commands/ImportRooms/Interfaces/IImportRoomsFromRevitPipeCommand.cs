namespace Prisarix.CAE.CadCommand.Commands.ImportRooms.Interfaces;

/// <summary>
/// Imports the rooms of a floor from the model Revit sends through the exchange pipe.
/// </summary>
public interface IImportRoomsFromRevitPipeCommand : IImportRoomsCommand
{
}
