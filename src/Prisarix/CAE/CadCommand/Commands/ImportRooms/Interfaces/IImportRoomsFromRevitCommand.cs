namespace Prisarix.CAE.CadCommand.Commands.ImportRooms.Interfaces;

/// <summary>
/// Imports the rooms of a floor from a Revit export file.
/// </summary>
public interface IImportRoomsFromRevitCommand : IImportRoomsCommand
{
}
