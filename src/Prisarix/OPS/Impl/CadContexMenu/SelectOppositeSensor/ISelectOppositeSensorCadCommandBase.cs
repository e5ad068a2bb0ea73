using Prisarix.Acad.CadCommand;

namespace Prisarix.OPS.Impl.CadContexMenu.SelectOppositeSensor;

/// <summary>
/// Context menu command that selects the opposite block (sender or receiver) of a two-block detector.
/// </summary>
public interface ISelectOppositeSensorCadCommandBase : ICadCommand
{
}
