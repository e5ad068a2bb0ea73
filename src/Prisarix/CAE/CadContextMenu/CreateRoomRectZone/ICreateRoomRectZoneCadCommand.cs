/*
 * Marker interface so consumers can depend on this command alone.
 */
using Prisarix.Acad.CadCommand;

namespace Prisarix.CAE.CadContextMenu.CreateRoomRectZone;

public interface ICreateRoomRectZoneCadCommand : ICadCommand
{
}
