/*
 * Computes how far from a camera the detection, recognition and identification density levels are
 * reached. Each public method passes its pixels-per-meter setting to CalculateDistance. That
 * method turns the camera's resolution and horizontal view angle into a distance in meters.
 */
using System;
using Prisarix.Common.Guard;
using Prisarix.Extensions;
using Prisarix.OPS.Interfaces.OpsDeviceShells.VideoSurveillance;
using Prisarix.Utils;

namespace Prisarix.OPS.Module.VideoObservation {
    /// <summary> Вычисляет зрительские зоны камеры наблюдения - региона контроля, распознавания и опознавания. </summary>
    [Component]
    internal sealed class CameraProjectionCalculator : ICameraProjectionCalculator {
        /// <inheritdoc cref="ICameraProjectionCalculator.GetDistanceOfDetection" />
        public double GetDistanceOfDetection(IOpsSecurityCamera camera) {
            Guard.ThrowIf.Argument.IsNull(camera, nameof(camera));

            return CalculateDistance(camera, OpsSettingFields.DistanceOfDetection);
        }
        /// <inheritdoc cref="ICameraProjectionCalculator.GetDistanceOfRecognition" />
        public double GetDistanceOfRecognition(IOpsSecurityCamera camera) {
            Guard.ThrowIf.Argument.IsNull(camera, nameof(camera));

            return CalculateDistance(camera, OpsSettingFields.DistanceOfRecognition);
        }
        /// <inheritdoc cref="ICameraProjectionCalculator.GetDistanceOfIdentification" />
        public double GetDistanceOfIdentification(IOpsSecurityCamera camera) {
            Guard.ThrowIf.Argument.IsNull(camera, nameof(camera));

            return CalculateDistance(camera, OpsSettingFields.DistanceOfIdentification);
        }

        // расчет дистанции
        private double CalculateDistance(IOpsSecurityCamera camera, double pixelsPerMeter) {
            // Returns 0 for a near-zero density (division by zero), a near-zero angle (the
            // cotangent of 0° is unbounded) or a camera with no database record.
            if (pixelsPerMeter.IsZero(1e-5) || camera.AlphaHorizontalAngle.IsZero(1e-5) || camera.Db is null)
                return 0;

            // Resolution / pixelsPerMeter is the scene width in meters, and half of it times the
            // cotangent of the half angle is the distance. Example: 1920 px at 250 px/m gives 7.68
            // m; at 90° the factor is 1, so the distance is 3.84 m. The result is rounded to 2
            // decimals.
            return Math.Round((camera.Db.Resolution / pixelsPerMeter) * GetHalfFovFactor(camera) / 2.0, 2);
        }

        // расчет фактора используемого горизонтального поля зрения
        private double GetHalfFovFactor(IOpsSecurityCamera camera) {
            // tan(90° − α/2) equals cot(α/2), so a narrower angle gives a larger factor and a
            // longer distance; for example, α = 60° gives about 1.732.
            return Math.Tan(AngleConverter.GetRadiansFromDegrees(90.0 - (camera.AlphaHorizontalAngle / 2.0)));
        }
    }
}
