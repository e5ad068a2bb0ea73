/*
 * Computes notifier sound levels in decibels. SoundSumVolume and SoundMaxVolume add 10·log10 of
 * the notifier count, and of the power for AudioPointRadioDevice, to catalogue levels.
 * GetSoundAtPoint takes an emitter's source level, finds the distance from its nearest radiating
 * point to a control point at the measurement height, and applies the falloff from
 * OpsSoundPropagation. A line emitter is a horizontal segment at the emitter height whose nearest
 * point is the perpendicular foot or, outside the segment, the closer end.
 */
using System;
using Prisarix.OPS.Enums;
using Prisarix.OPS.Db.Enums;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.Utils.Point3d;

namespace Prisarix.OPS.Extensions
{
    public static class OpsNotifierExtension
    {
        #region Constants

        /// <summary>
        /// double.Epsilon is the smallest positive double, so comparisons against it act as tests
        /// for exactly zero or below.
        /// </summary>
        private static readonly double Epsilon = double.Epsilon;
        private const           double Sound3mDistanceM = 3;

        #endregion

        #region Methods

        public static double SoundSumVolume(this IOpsNotifier notifier, SoundFrequency frequency)
        {
            Guard.ThrowIf.Argument.IsNull(notifier, nameof(notifier));
            Guard.ThrowIf.Argument.IsNull(notifier.Db, nameof(notifier.Db));

            var sensitivity = notifier.Db.GetSensitivity(frequency);

            // Four notifiers with sensitivity 85 give 10·log10(4) = 6.02, so 91.02; a count of 1
            // adds nothing, and a count of 0 yields negative infinity.
            return Math.Round(10 * Math.Log10(notifier.NotifiersCount) + sensitivity, 2);
        }

        public static double SoundMaxVolume(this IOpsNotifier notifier, SoundFrequency frequency)
        {
            Guard.ThrowIf.Argument.IsNull(notifier, nameof(notifier));
            Guard.ThrowIf.Argument.IsNull(notifier.Db, nameof(notifier.Db));

            if (notifier.Db.NotifierType == OpsNotifierTypeEnum.AudioPointRadioDevice)
            {
                // The power term stacks on the already rounded sum: power 2, count 1 and
                // sensitivity 80 give 3.01 + 80 = 83.01.
                return Math.Round(10 * Math.Log10(notifier.Power) + notifier.SoundSumVolume(frequency), 2);
            }

            return Math.Round(10 * Math.Log10(notifier.NotifiersCount) + notifier.Db.MaxSoundLevel, 2);
        }

        public static double GetSoundAtPoint(
            this IOpsSoundEmitter soundEmitter,
            Point3d              controlPoint,
            double               measurementHeightMm,
            SoundFrequency       frequency)
        {
            Guard.ThrowIf.Argument.IsNull(soundEmitter, nameof(soundEmitter));

            var sourceLevel = soundEmitter.GetSourceLevel(frequency);

            var distanceM = soundEmitter.GetDistanceToPointM(controlPoint, measurementHeightMm);

            return OpsSoundPropagation.GetLevelAtDistance(sourceLevel, distanceM);
        }

        public static double GetDistanceToPointM(
            this IOpsSoundEmitter soundEmitter,
            Point3d              controlPoint,
            double               measurementHeightMm)
        {
            Guard.ThrowIf.Argument.IsNull(soundEmitter, nameof(soundEmitter));

            var distanceMm = soundEmitter.GetDistanceToPoint(controlPoint, measurementHeightMm);

            var result = distanceMm / 1000;

            // Distances under one metre count as one metre, so the falloff never raises the level
            // above the source: 450 mm gives 1, 3456 mm gives 3.46.
            return result < 1
                       ? 1
                       : Math.Round(result, 2);
        }

        public static double GetDistanceToPoint(
            this IOpsSoundEmitter soundEmitter,
            Point3d              controlPoint,
            double               measurementHeightMm)
        {
            Guard.ThrowIf.Argument.IsNull(soundEmitter, nameof(soundEmitter));

            var soundSourcePosition = GetSoundSourcePosition(soundEmitter, controlPoint);

            // The control point's own Z is ignored; its plan position is raised to the measurement
            // height, so the result is the straight 3D distance to the source position.
            var controlPointAtHeight = new Point3d(controlPoint.X, controlPoint.Y, measurementHeightMm);

            var segmentToNotifier3D = soundSourcePosition - controlPointAtHeight;

            return segmentToNotifier3D.Length();
        }

        private static Point3d GetSoundSourcePosition(IOpsSoundEmitter soundEmitter, Point3d controlPoint)
        {
            // A zero or negative linear size makes a point source at the area position and emitter
            // height.
            if (soundEmitter.EmitterLinearSizeMm <= Epsilon)
            {
                return new Point3d(
                    soundEmitter.EmitterAreaPosition.X,
                    soundEmitter.EmitterAreaPosition.Y,
                    soundEmitter.EmitterHeightMm);
            }

            var lineEdgePoints = GetEdgePointsOfSoundSource(soundEmitter);

            var nearestPointByNormal = GetNearestPointByNormal(soundEmitter, lineEdgePoints, controlPoint);

            // The foot lies on the infinite line through the ends, so a bounding-box test is
            // enough to tell whether it falls between them.
            if (IsPointInLineSegment(lineEdgePoints, nearestPointByNormal))
            {
                return nearestPointByNormal;
            }

            return ChooseNearestPoint(soundEmitter, lineEdgePoints, controlPoint);
        }

        private static Point3d[] GetEdgePointsOfSoundSource(IOpsSoundEmitter soundEmitter)
        {
            var emitterRotation = soundEmitter.EmitterRotation;
            double emitterRotationLength = emitterRotation.Length();

            var lineEdgePoints = new Point3d[2];
            
            // The ends sit half the size either side of the centre, across EmitterRotation, which
            // is divided by its length so only its direction counts: rotation (1, 0), size 1000
            // and centre (0, 0) give (0, 500) and (0, -500).
            lineEdgePoints[0] = new Point3d(
                soundEmitter.EmitterAreaPosition.X - soundEmitter.EmitterLinearSizeMm / 2 * emitterRotation.Y / emitterRotationLength,
                soundEmitter.EmitterAreaPosition.Y + soundEmitter.EmitterLinearSizeMm / 2 * emitterRotation.X / emitterRotationLength,
                soundEmitter.EmitterHeightMm);
            
            lineEdgePoints[1] = new Point3d(
                soundEmitter.EmitterAreaPosition.X + soundEmitter.EmitterLinearSizeMm / 2 * emitterRotation.Y / emitterRotationLength,
                soundEmitter.EmitterAreaPosition.Y - soundEmitter.EmitterLinearSizeMm / 2 * emitterRotation.X / emitterRotationLength,
                soundEmitter.EmitterHeightMm);
            
            return lineEdgePoints;
        }

        private static Point3d GetNearestPointByNormal(IOpsSoundEmitter soundEmitter, Point3d[] lineEdgePoints, Point3d controlPoint)
        {
            double x0 = controlPoint.X;
            double y0 = controlPoint.Y;

            double x1 = lineEdgePoints[0].X;
            double y1 = lineEdgePoints[0].Y;

            double x2 = lineEdgePoints[1].X;
            double y2 = lineEdgePoints[1].Y;

            var xSub = x2 - x1;
            // Horizontal and vertical lines are handled directly, which also keeps the divisions
            // below from dividing by zero.
            if (Math.Abs(y2 - y1) < Epsilon)
            {
                return new Point3d(x0, y1, soundEmitter.EmitterHeightMm);
            }

            if (Math.Abs(xSub) < Epsilon)
            {
                return new Point3d(x1, y0, soundEmitter.EmitterHeightMm);
            }

            // The line through both ends is written as A·x + B·y + C = 0, and the next two lines
            // give the perpendicular foot: ends (0, 0) and (2, 2) with control point (2, 0) give A
            // = -0.5, B = 0.5, C = 0 and foot (1, 1).
            var A = -1 / (x2 - x1);
            var B = 1 / (y2 - y1);
            var C = x1 / (x2 - x1) - y1 / (y2 - y1);

            var x = (B * (B * x0 - A * y0) - A * C) / (Math.Pow(A, 2) + Math.Pow(B, 2));
            var y = (A * (-B * x0 + A * y0) - B * C) / (Math.Pow(A, 2) + Math.Pow(B, 2));
            return new Point3d(x, y, soundEmitter.EmitterHeightMm);
        }

        private static Point3d ChooseNearestPoint(IOpsSoundEmitter soundEmitter, Point3d[] lineEdgePoints, Point3d controlPoint)
        {
            // Distances are compared in plan, since the control point is raised to the emitter
            // height; on a tie the second end is chosen.
            var controlPointAtHeight = new Point3d(controlPoint.X, controlPoint.Y, soundEmitter.EmitterHeightMm);
            var segmentToNotifier2D = lineEdgePoints[0] - controlPointAtHeight;
            var length1 = segmentToNotifier2D.Length();

            segmentToNotifier2D = lineEdgePoints[1] - controlPointAtHeight;
            var length2 = segmentToNotifier2D.Length();

            return length1 < length2
                       ? lineEdgePoints[0]
                       : lineEdgePoints[1];
        }

        private static bool IsPointInLineSegment(Point3d[] lineEdgePoints, Point3d point)
        {
            var x1 = lineEdgePoints[0].X;
            var y1 = lineEdgePoints[0].Y;

            var x2 = lineEdgePoints[1].X;
            var y2 = lineEdgePoints[1].Y;

            // Ends count as inside; the point is outside only when it lies beyond both ends along
            // X or along Y.
            return !(point.X < x1 && point.X < x2
                     || point.X > x1 && point.X > x2
                     || point.Y < y1 && point.Y < y2
                     || point.Y > y1 && point.Y > y2);
        }

        public static double SoundLVolume(
            this IOpsSoundEmitter soundEmitter,
            double               lSegmentLength,
            SoundFrequency       frequency,
            double               frequencyCorrectionDb)
        {
            Guard.ThrowIf.Argument.IsNull(soundEmitter, nameof(soundEmitter));

            // Unlike GetDistanceToPointM, the given length is not clamped, so a length below 1 m
            // gives a level above the corrected source level.
            return OpsSoundPropagation.GetListenerLevelAtDistance(
                soundEmitter.GetSourceLevel(frequency),
                lSegmentLength,
                frequencyCorrectionDb);
        }

        public static double Sound3mVolume(this IOpsSoundEmitter soundEmitter, SoundFrequency frequency, double frequencyCorrectionDb)
        {
            Guard.ThrowIf.Argument.IsNull(soundEmitter, nameof(soundEmitter));

            // At 3 m the falloff is 20·log10(3) = 9.54 dB: source level 90 with correction -2
            // gives 78.46.
            return soundEmitter.SoundLVolume(Sound3mDistanceM, frequency, frequencyCorrectionDb);
        }

        #endregion
    }
}
