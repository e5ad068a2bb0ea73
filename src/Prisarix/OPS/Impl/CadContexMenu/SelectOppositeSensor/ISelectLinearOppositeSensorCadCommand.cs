namespace Prisarix.OPS.Impl.CadContexMenu.SelectOppositeSensor;

/// <summary>
/// Selects the opposite block of a linear two-block detector.
/// </summary>
public interface ISelectLinearOppositeSensorCadCommand : ISelectOppositeSensorCadCommandBase
{
}
