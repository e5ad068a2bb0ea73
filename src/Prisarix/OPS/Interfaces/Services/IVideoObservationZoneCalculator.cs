/*
 * Declares building a camera's observation geometry from its horizontal angle in radians.
 */
using Prisarix.OPS.Interfaces.OpsDeviceShells.VideoSurveillance;

namespace Prisarix.OPS.Interfaces.Services;
public interface IVideoObservationZoneCalculator
{
    VideoObservationGeometry GetObservationZones(IOpsSecurityCamera camera, double cameraHorizontalAngleInRad);
}
