/*
 * Declares three distances computed for a security camera: detection, recognition and
 * identification.
 */
using Prisarix.OPS.Interfaces.OpsDeviceShells.VideoSurveillance;

namespace Prisarix.OPS.Module.VideoObservation;

public interface ICameraProjectionCalculator
{
    double GetDistanceOfDetection(IOpsSecurityCamera camera);
    double GetDistanceOfRecognition(IOpsSecurityCamera camera);
    double GetDistanceOfIdentification(IOpsSecurityCamera camera);
}
