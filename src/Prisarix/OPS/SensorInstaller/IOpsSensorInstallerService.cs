/*
 * Declares sensor installation driven by a Quantizer.
 */
using Prisarix.CAE.RoomsAndFloors.EntityInstaller;

namespace Prisarix.OPS.SensorInstaller;

public interface IOpsSensorInstallerService
{
    void InstallSensors(Quantizer quantizer);
}
