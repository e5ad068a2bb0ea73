/*
 * Gives a device record a settable bypass flag.
 */
namespace Prisarix.Heating.Nets.HtDeviceNodes;

public interface IHtDeviceRecordBase
{
	bool IsBypass { get; set; }
}
