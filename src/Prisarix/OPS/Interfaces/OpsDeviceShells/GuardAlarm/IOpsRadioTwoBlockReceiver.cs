namespace Prisarix.OPS.Interfaces.OpsDeviceShells.GuardAlarm;

/// <summary>
/// Receiver block of a radio-wave two-block security detector.
/// </summary>
public interface IOpsRadioTwoBlockReceiver : IOpsGuardAnnunciator, IComplexSensor
{
}
