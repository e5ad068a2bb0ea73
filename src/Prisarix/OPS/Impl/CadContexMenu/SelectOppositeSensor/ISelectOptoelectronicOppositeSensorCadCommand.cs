namespace Prisarix.OPS.Impl.CadContexMenu.SelectOppositeSensor;

/// <summary>
/// Selects the opposite block of a optoelectronic two-block detector.
/// </summary>
public interface ISelectOptoelectronicOppositeSensorCadCommand : ISelectOppositeSensorCadCommandBase
{
}
