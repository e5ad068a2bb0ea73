namespace Prisarix.OPS.Interfaces.OpsDeviceShells.FireAlarm;

/// <summary>
/// Sender block of a linear fire detector; it is drawn in the schema and paired with a receiver in a complex.
/// </summary>
public interface IOpsLinearSensorSender : IOpsLinearSensor, IComplexSensor
{
}
