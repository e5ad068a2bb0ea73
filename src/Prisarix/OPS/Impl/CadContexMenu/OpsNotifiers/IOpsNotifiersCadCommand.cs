using Prisarix.Acad.CadCommand;

namespace Prisarix.OPS.Impl.CadContexMenu.OpsNotifiers;

/// <summary>
/// Context menu command that selects the notifiers of the selected device or room.
/// </summary>
public interface IOpsNotifiersCadCommand : ICadCommand
{
}
