/*
 * Specializes UgoSensorSelector to IOpsExecutiveDevice without adding any members.
 */
using Prisarix.Acad;
using Prisarix.CAE.Model.Markers;
using Prisarix.OPS.Interfaces.OpsDeviceShells;

namespace Prisarix.OPS.SensorInstaller;

public class DoorCloserSelector : UgoSensorSelector<IOpsExecutiveDevice>
{
}
