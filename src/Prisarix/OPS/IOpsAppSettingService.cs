/*
 * Application project service that exposes the sensor installation data.
 */
#nullable enable
using Prisarix.CAE;
using Prisarix.OPS.SensorInstaller;

namespace Prisarix.OPS;

public interface IOpsAppSettingService : IAppProjectService
{
	OpsSensorInstData SensorInstData { get; }
}
