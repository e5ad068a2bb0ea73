/*
 * A CAD command that imports rooms for the contour with the given global id.
 */
using Prisarix.Acad;
using Prisarix.Acad.CadCommand;

namespace Prisarix.CAE.CadCommand.Commands.ImportRooms.Interfaces;

public interface IImportRoomsCommand : ICadCommand
{
    void Invoke(GlobalId contourId);
}
