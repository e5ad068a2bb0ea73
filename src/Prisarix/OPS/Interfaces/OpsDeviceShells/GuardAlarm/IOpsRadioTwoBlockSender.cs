namespace Prisarix.OPS.Interfaces.OpsDeviceShells.GuardAlarm;

/// <summary>
/// Sender block of a radio-wave two-block security detector.
/// </summary>
public interface IOpsRadioTwoBlockSender : IOpsGuardAnnunciator, IComplexSensor
{
}
