using Prisarix.Acad.CadCommand;

namespace Prisarix.OPS.Impl.CadContexMenu.FireProtectionZone;

/// <summary>
/// Context menu command that highlights the rooms of a fire protection zone.
/// </summary>
public interface IHighlightFireProtectionZoneCommand : ICadCommand
{
}
