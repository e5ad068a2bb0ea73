/*
 * Declares generation of linear sensor coordinates over rectangular zone install data, limited
 * either by a maximum sensor length alone or by a requested count as well.
 */
using System.Collections.Generic;
using Prisarix.CAE.RoomsAndFloors.EntityInstaller;

namespace Prisarix.OPS.Module.SensorInstaller;

public interface IOpsLinearFirePointCoordGenerator
{
    IReadOnlyList<LinearSensorCoord>
        GetPoints(IEntityToRectZoneInstallData installData, double sensorMaxLength);

    IReadOnlyList<LinearSensorCoord> GetLinearSensorByNumber(IEntityToRectZoneInstallData installData,
        double sensorMaxLength, int count);
}
