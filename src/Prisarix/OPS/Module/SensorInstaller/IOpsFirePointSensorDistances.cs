/*
 * Declares a lookup of point sensor distances by sensor type and height in metres, with a check
 * for supported types.
 */
using Prisarix.CAE.RoomsAndFloors.EntityInstaller;
using Prisarix.OPS.Db.Enums;

namespace Prisarix.OPS.Module.SensorInstaller;

public interface IOpsFirePointSensorDistances
{
    PointValue GetPointSensorDistances(OpsFirePointSensorTypeEnum fpsType, double heightInM);
    bool SupportSensorType(OpsFirePointSensorTypeEnum fpsType);
}
