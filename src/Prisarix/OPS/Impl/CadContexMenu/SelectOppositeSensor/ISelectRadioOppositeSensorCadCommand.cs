namespace Prisarix.OPS.Impl.CadContexMenu.SelectOppositeSensor;

/// <summary>
/// Selects the opposite block of a radio two-block detector.
/// </summary>
public interface ISelectRadioOppositeSensorCadCommand : ISelectOppositeSensorCadCommandBase
{
}
