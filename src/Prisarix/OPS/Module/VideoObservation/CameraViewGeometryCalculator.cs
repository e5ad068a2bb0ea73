/*
 * Works out a camera's view footprint on the floor. View angles come from matrix size and focal
 * distance. The near and far edges of the control zone, with their distances and widths, come from
 * mounting height, tilt and those angles. The far edge is also capped by a control width derived
 * from resolution and detailing. Every public method recomputes what it needs from the camera;
 * nothing is cached. Angles are in degrees, and mounting height is converted from millimeters to
 * meters.
 */
using System;
using Prisarix.Common.Guard;
using Prisarix.Extensions;
using Prisarix.OPS.Db.DbTables.VideoSurveillance;
using Prisarix.OPS.Interfaces.OpsDeviceShells.VideoSurveillance;
using Prisarix.Utils;

namespace Prisarix.OPS.Module.VideoObservation {
    /// <inheritdoc cref="ICameraViewGeometryCalculator" />
    [Component]
    internal sealed class CameraViewGeometryCalculator : ICameraViewGeometryCalculator {
        /// <summary>
        /// Converts mounting height from millimeters to meters.
        /// </summary>
        private const double MmInM = 1000;

        #region Расчет вертикальных углов

        // Расчет верхнего вертикального угла
        public double GetAlphaVerticalUpperAngleInDeg(IOpsSecurityCamera camera) {
            Guard.ThrowIf.Argument.IsNull(camera, nameof(camera));

            // The result is measured from the vertical, so height × tan gives a floor distance.
            // Example: tilt 30° and vertical angle 40° give 90 − (30 − 20) = 80°.
            return 90 - (camera.BetaAngle - (GetAlphaVerticalAngleDeg(camera) / 2));
        }

        // Расчет нижнего вертикального угла
        public double GetAlphaVerticalLowerAngleInDeg(IOpsSecurityCamera camera) {
            Guard.ThrowIf.Argument.IsNull(camera, nameof(camera));

            // With the same example, 90 − (30 + 20) = 40°. A result below 0 is possible for steep
            // views; the near distance takes the absolute value.
            return 90 - (camera.BetaAngle + (GetAlphaVerticalAngleDeg(camera) / 2));
        }

        // Расчет вертикального угла видимости камеры
        public double GetAlphaVerticalAngleDeg(IOpsSecurityCamera camera) {
            Guard.ThrowIf.Argument.IsNull(camera, nameof(camera));

            var focalDistance = camera.FocalDistance;

            // A zero focal distance would divide by zero, so the angle is reported as 0.
            if (focalDistance.EqualsWithEpsilon(0, 1e-5)) {
                return 0;
            }

            // The angle is 2·atan(h / 2f), with the half angle rounded to 2 decimals before
            // doubling. Example: h 3.6, f 4 gives atan(0.45) = 24.23°, so 48.46°. A missing record
            // or missing matrix parameters make h = 0 and the angle 0°.
            return 2 * Math.Round(AngleConverter.GetDegreeFromRadians(Math.Atan(GetMatrixHeight(camera.Db) / (2 * focalDistance))), 2);
        }

        // Расчет горизонтального угла видимости камеры
        public double GetAlphaHorizontalAngleInDeg(IOpsSecurityCamera camera) {
            Guard.ThrowIf.Argument.IsNull(camera, nameof(camera));

            var focalDistance = camera.FocalDistance;

            if (focalDistance.EqualsWithEpsilon(0, 1e-5)) {
                return 0;
            }

            // Same as the vertical angle but with matrix width. Example: width 4.8, f 4 gives
            // atan(0.6) = 30.96°, so 61.92°.
            return 2 * Math.Round(AngleConverter.GetDegreeFromRadians(Math.Atan(GetMatrixWidth(camera.Db) / (2 * focalDistance))), 2);
        }

        // расчет тангенса угла в градусах
        private static double TanDeg(double deg) {
            return Math.Tan(AngleConverter.GetRadiansFromDegrees(deg));
        }

        // расчет косинуса угла в градусах
        private static double CosDeg(double deg) {
            return Math.Cos(AngleConverter.GetRadiansFromDegrees(deg));
        }
        #endregion

        #region Расчет границ видимости

        // расчет дальней границы видимости (зз контроля, в метрах)
        public double GetFarthestBorderDistanceInM(IOpsSecurityCamera camera) {
            Guard.ThrowIf.Argument.IsNull(camera, nameof(camera));

            return GetFarthestBorderDistance(camera, GetAlphaVerticalUpperAngleInDeg(camera), GetControlFarthestWidthInM(camera), GetAlphaHorizontalAngleInDeg(camera));
        }

        // расчет ширины ближней границы видимости (зз контроля, в метрах)
        public double GetNearestBorderWidthInM(IOpsSecurityCamera camera) {
            Guard.ThrowIf.Argument.IsNull(camera, nameof(camera));

            return GetNearestBorderWidth(camera, GetAlphaVerticalLowerAngleInDeg(camera), GetAlphaHorizontalAngleInDeg(camera));
        }

        // расчет ширины дальней границы видимости (зз контроля, в метрах)
        public double GetFarthestBorderWidthInM(IOpsSecurityCamera camera) {
            Guard.ThrowIf.Argument.IsNull(camera, nameof(camera));

            return GetFarthestBorderWidth(camera, GetAlphaVerticalUpperAngleInDeg(camera), GetAlphaHorizontalAngleInDeg(camera), GetControlFarthestWidthInM(camera));
        }

        // расчет ближней границы видимости (зз контроля, в метрах)
        public double GetNearestBorderDistanceInM(IOpsSecurityCamera camera) {
            Guard.ThrowIf.Argument.IsNull(camera, nameof(camera));

            return GetNearestBorderDistance(camera, GetAlphaVerticalLowerAngleInDeg(camera));
        }

        // расчет ближней границы видимости (зз контроля, в метрах)
        private double GetNearestBorderDistance(IOpsSecurityCamera camera, double alphaVerticalLowerAngle) {
            // The near distance is height × tan(lower angle). Example: 3000 mm and 40° give 3 ×
            // 0.839 = 2.52 m.
            return Math.Round(Math.Abs(camera.MountingHeightMm / MmInM * TanDeg(alphaVerticalLowerAngle)), 2);
        }

        // расчет дальней границы видимости (зз контроля, в метрах)
        private double GetFarthestBorderDistance(IOpsSecurityCamera camera, double alphaVerticalUpperAngle, double controlFarthestWidth, double alphaHorizontalAngle) {
            // Above 90° the upper ray points above the horizon and never meets the floor, so it
            // sets no limit. Example: 3 m at 80° gives 3 × 5.671 = 17.01 m.
            var globalBorder = alphaVerticalUpperAngle > 90 ? double.PositiveInfinity : camera.MountingHeightMm / MmInM * TanDeg(alphaVerticalUpperAngle);

            // локальная граница (шириной зз контроля)
            var localBorder = controlFarthestWidth / 2.0 * TanDeg(90 - (alphaHorizontalAngle / 2));

            // The far distance is the nearer of the floor hit and the point where the horizontal
            // fan spans the control width. Example: a 7.68 m control width at 90° gives 3.84 m, so
            // min(17.01, 3.84) = 3.84. A zero control width makes the far distance 0.
            return Math.Round(Math.Min(globalBorder, localBorder), 2);
        }

        // расчет ширины ближней границы видимости (зз контроля, в метрах)
        private double GetNearestBorderWidth(IOpsSecurityCamera camera, double alphaVerticalLowerAngle, double alphaHorizontalAngle) {
            // D is the slant length along the lower ray, so the width is the fan's chord at that
            // length. Example: 3 / cos 40° = 3.916 m; at 90° horizontal the width is 7.83 m.
            var D = camera.MountingHeightMm / MmInM / CosDeg(alphaVerticalLowerAngle);

            return Math.Round(2 * D * TanDeg(alphaHorizontalAngle / 2), 2);
        }

        // расчет ширины дальней границы видимости (зз контроля, в метрах)
        private double GetFarthestBorderWidth(IOpsSecurityCamera camera, double alphaVerticalUpperAngle, double alphaHorizontalAngle, double controlFarthestWidth) {
            var D = alphaVerticalUpperAngle > 90 ? double.PositiveInfinity : camera.MountingHeightMm / MmInM / CosDeg(alphaVerticalUpperAngle);

            // An infinite slant length above the horizon still gives a finite width, because the
            // control width caps it.
            var len = Math.Min(2 * D * TanDeg(alphaHorizontalAngle / 2), controlFarthestWidth);

            return Math.Round(len, 2);
        }
        #endregion

        #region Расчет угла наружней границы

        // расчет ширины экспонометрического прямоугольника
        /// <inheritdoc cref="ICameraViewGeometryCalculator.GetControlFarthestWidthInM" />
        public double GetControlFarthestWidthInM(IOpsSecurityCamera camera) {
            Guard.ThrowIf.Argument.IsNull(camera, nameof(camera));

            // A zero detailing value, or a missing record (resolution 0), yields a width of 0, and
            // that collapses the far border.
            if (!camera.Detailing.EqualsWithEpsilon(0, 1e-5)) {
                return (camera.Db?.Resolution ?? 0) / camera.Detailing;
            }
            return 0.0;
        }

        // расчет высоты экспонометрического прямоугольника
        private double GetMatrixHeight(DbOpsSecurityCamera? dbCamera) {
            // A null record or null matrix parameters give 0, which the angle methods turn into a
            // 0° angle.
            return dbCamera?.MatrixParameters?.MatrixHeight ?? default;
        }

        // расчет ширины экспонометрического прямоугольника
        private double GetMatrixWidth(DbOpsSecurityCamera? dbCamera) {
            return dbCamera?.MatrixParameters?.MatrixWidth ?? default;
        }
        #endregion
    }
}
