using Prisarix.Acad.CadCommand;

namespace Prisarix.OPS.Impl.CadContexMenu.FireProtectionZone;

/// <summary>
/// Context menu command that creates a fire protection zone in the selected rooms.
/// </summary>
public interface ICreateFireProtectionZoneCommand : ICadCommand
{
}
