using Prisarix.Acad.CadCommand;

namespace Prisarix.OPS.Impl.CadContexMenu.FireProtectionZone;

/// <summary>
/// Context menu command that deletes the fire protection zone of the selected rooms.
/// </summary>
public interface IDeleteFireProtectionZoneCommand : ICadCommand
{
}
