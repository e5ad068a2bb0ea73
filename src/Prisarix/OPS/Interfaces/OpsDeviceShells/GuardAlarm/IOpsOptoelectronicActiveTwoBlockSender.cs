namespace Prisarix.OPS.Interfaces.OpsDeviceShells.GuardAlarm;

/// <summary>
/// Sender block of an active optoelectronic two-block security detector.
/// </summary>
public interface IOpsOptoelectronicActiveTwoBlockSender : IOpsGuardAnnunciator, IComplexSensor
{
}
