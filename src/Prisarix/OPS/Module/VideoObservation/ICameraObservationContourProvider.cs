/*
 * Declares the contours behind a camera's observation: one main contour and a list of obstacle
 * contours for that camera.
 */
using System.Collections.Generic;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.OPS.Interfaces.OpsDeviceShells.VideoSurveillance;

namespace Prisarix.OPS.Module.VideoObservation;

public interface ICameraObservationContourProvider
{
    IAcadContour GetMainContour(IOpsSecurityCamera camera);
    IReadOnlyList<IAcadContour> GetObstacleContours(IOpsSecurityCamera camera);
}
