/*
 * Device functions in the fire schema. Values run consecutively from 0 to 4.
 */
namespace Prisarix.OPS.FireSchema.Model;

public enum FireSchemaDeviceFunction
{
	Sensor = 0,
	SoundNotification,
	VoiceNotification,
	ControlAddressDevice = 3,
	ControlRelayDevice,
}
