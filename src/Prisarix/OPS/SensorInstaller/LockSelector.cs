/*
 * Specializes UgoSensorSelector to IOpsExecutiveDevice, with the same type argument as
 * DoorCloserSelector.
 */
using Prisarix.Acad;
using Prisarix.CAE.Model.Markers;
using Prisarix.OPS.Interfaces.OpsDeviceShells;

namespace Prisarix.OPS.SensorInstaller;

public class LockSelector : UgoSensorSelector<IOpsExecutiveDevice>
{
}
