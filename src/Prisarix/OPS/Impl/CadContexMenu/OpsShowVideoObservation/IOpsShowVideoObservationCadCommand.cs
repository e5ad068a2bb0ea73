using Prisarix.Acad.CadCommand;

namespace Prisarix.OPS.Impl.CadContexMenu.OpsShowVideoObservation;

/// <summary>
/// Context menu command that shows the view zones of the selected cameras.
/// </summary>
public interface IOpsShowVideoObservationCadCommand : ICadCommand
{
}
