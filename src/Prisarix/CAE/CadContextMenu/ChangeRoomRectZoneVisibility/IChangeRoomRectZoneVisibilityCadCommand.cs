/*
 * Marker interface so the builder can depend on this one command.
 */
using Prisarix.Acad.CadCommand;

namespace Prisarix.CAE.CadContextMenu.ChangeRoomRectZoneVisibility;

public interface IChangeRoomRectZoneVisibilityCadCommand : ICadCommand
{
}
