namespace Prisarix.OPS.Interfaces.OpsDeviceShells.GuardAlarm;

/// <summary>
/// Receiver block of an active optoelectronic two-block security detector.
/// </summary>
public interface IOpsOptoelectronicActiveTwoBlockReceiver : IOpsGuardAnnunciator, IComplexSensor
{
}
