/*
 * Describes a complex sensor by its type and by whether a given object is its opposite sensor.
 */
using Prisarix.Acad;
using Prisarix.Acad.Objects;
using Prisarix.OPS.Enums;
using Prisarix.OPS.Localization;
using Prisarix.Reflection;

namespace Prisarix.OPS.Interfaces.OpsDeviceShells
{
    public interface IComplexSensor
    {
        public ComplexSensorType SensorType { get; }

        public bool IsOppositeSensor(IAcadObject acadObject);
    }
}
