namespace Prisarix.OPS.Interfaces.OpsDeviceShells.FireAlarm;

/// <summary>
/// Receiver block of a linear fire detector; it is the annunciator of the pair and is paired with a sender in a complex.
/// </summary>
public interface IOpsLinearSensorReceiver : IOpsLinearSensor, IComplexSensor
{
}
