/*
 * Finds places in a closed contour whose segment sequence matches a door template up to rotation,
 * and replaces the inner segments of each match with one straight segment. Cut feeds each segment
 * to NextStep, which advances every open candidate, drops those that no longer fit and moves
 * completed ones to SuccessedSteps. Matches whose outer walls are not on one line are discarded,
 * then the list is edited in place. _currentIndex and the step lists are never reset.
 */
#nullable enable

namespace Prisarix.CAE.RoomsAndFloors
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Prisarix.Acad;
    using Prisarix.Utils;
    using Prisarix.Utils.Point3d;

    /// <summary>
    /// One candidate match: StartIndex is the walk position of its first segment, CurrentStep is
    /// the template segment it is compared with, and Angle is the rotation of the template onto the
    /// contour.
    /// </summary>
    internal class Step
    {
        public int StartIndex { get; set; }

        public int CurrentStep { get; set; }

        public double Angle { get; set; }
    }

    internal class DoorTemplateProcessor
    {
        #region  Fields - Private

        private int _currentIndex;

        #endregion

        #region  Constructors - Public

        public DoorTemplateProcessor(
            DoorTemplate doorTemplate)
        {
            DoorTemplate = doorTemplate;
        }

        #endregion

        #region  Properties - Public

        public DoorTemplate DoorTemplate { get; }

        public List<Step> SuccessedSteps { get; } = new List<Step>();

        #endregion

        #region  Fields - Private

        private readonly List<Step> _steps = new List<Step>();

        #endregion

        #region  Methods - Public

        public void Cut(
            List<ContourSegmentElement> segments)
        {
            // Runs segments.Count + N - 1 times for N template segments, wrapping with the modulo
            // so a match can start at the last segment. For example, 6 segments and N = 4 give 9
            // calls, and every successful StartIndex stays below segments.Count.
            for (var i = 0; i < segments.Count + DoorTemplate.ContourSegments.Count - 1; i++)
            {
                var segment = segments[i % segments.Count];

                NextStep(segment);
            }

            CheckSuccessedStepsWallsAreSameLine(segments);

            var removed = 0;
            // Matches are handled in ascending StartIndex order. Each one removes N - 2 segments
            // and inserts one, so removed grows by N - 3. For example, with N = 5 a match at 3
            // replaces segments 4, 5 and 6 with one segment at 4.
            foreach (var successedStep in SuccessedSteps)
            {
                var segmentsToRemove = new List<ContourSegmentElement>();

                var start = successedStep.StartIndex + 1 - removed;
                for (var i = 1; i < DoorTemplate.ContourSegments.Count - 1; i++)
                {
                    if (start >= segments.Count)
                    {
                        start -= segments.Count;
                    }

                    // RemoveAt shifts the next segment into start, so the index stays put and
                    // wraps to 0 only at the end of the list.
                    segmentsToRemove.Add(segments[start]);
                    segments.RemoveAt(start);
                }

                var newSegment = new ContourSegmentElement
                {
                    StartPoint = segmentsToRemove[0].StartPoint,
                    EndPoint = segmentsToRemove.Last().EndPoint
                };
                newSegment.StartVector = newSegment.Direction;
                newSegment.EndVector = newSegment.Direction;

                segments.Insert(start, newSegment);

                removed += segmentsToRemove.Count - 1;
            }
        }

        #endregion

        #region  Methods - Private

        private void CheckSuccessedStepsWallsAreSameLine(
            List<ContourSegmentElement> segments)
        {
            var stepsToRemove = new List<Step>();

            foreach (var successedStep in SuccessedSteps)
            {
                var startSegment = segments[successedStep.StartIndex];
                var endSegmentIndex = successedStep.StartIndex + DoorTemplate.ContourSegments.Count - 1;
                if (endSegmentIndex >= segments.Count)
                {
                    endSegmentIndex -= segments.Count;
                }

                var endSegment = segments[endSegmentIndex];

                // The gap from the end of the first matched segment to the start of the last must
                // be within 2 degrees of the first segment's direction, so that the walls on
                // either side lie on one line.
                var segmentsVectors = endSegment.StartPoint - startSegment.EndPoint;
                var angle = MathUtils.AngleBetweenVectors(startSegment.Direction, segmentsVectors);
                if (angle > MathUtils.DegreesToRadians(2))
                {
                    stepsToRemove.Add(successedStep);
                }
            }

            foreach (var stepToRemove in stepsToRemove)
            {
                SuccessedSteps.Remove(stepToRemove);
            }
        }

        private void NextStep(
            ContourSegmentElement segment)
        {
            var failedSteps = new List<Step>();
            foreach (var step in _steps)
            {
                step.CurrentStep++;

                if (IsStepFailed(step, segment))
                {
                    failedSteps.Add(step);
                }
                else if (step.CurrentStep == DoorTemplate.ContourSegments.Count - 1)
                {
                    SuccessedSteps.Add(step);
                }
            }

            foreach (var step in failedSteps.Concat(SuccessedSteps))
            {
                _steps.Remove(step);
            }

            // Every segment may start a new match, rotated so the template's first segment lines
            // up with it. The match is kept only if its vectors also fit at CurrentStep 0.
            var angle = MathUtils.AngleBetweenVectors(DoorTemplate.ContourSegments[0].Direction, segment.Direction, Point3d.AxeZ);
            var newStep = new Step
            {
                Angle = angle,
                StartIndex = _currentIndex
            };

            if (!IsStartOrEndVectorFailed(newStep, segment))
            {
                _steps.Add(newStep);
            }

            _currentIndex++;
        }

        private bool IsStepFailed(
            Step step,
            ContourSegmentElement segment)
        {
            var angle = MathUtils.AngleBetweenVectors(DoorTemplate.ContourSegments[step.CurrentStep].Direction, segment.Direction, Point3d.AxeZ);
            return IsFailedAngle(angle, step) || IsStartOrEndVectorFailed(step, segment);
        }

        private bool IsStartOrEndVectorFailed(
            Step step,
            ContourSegmentElement segment)
        {
            var startAngle = MathUtils.AngleBetweenVectors(DoorTemplate.ContourSegments[step.CurrentStep].StartVector, segment.StartVector, Point3d.AxeZ);
            var endAngle = MathUtils.AngleBetweenVectors(DoorTemplate.ContourSegments[step.CurrentStep].EndVector, segment.EndVector, Point3d.AxeZ);
            return IsFailedAngle(startAngle, step) || IsFailedAngle(endAngle, step);
        }

        private bool IsFailedAngle(
            double templateAngle,
            Step step)
        {
            // Fails only when the angle is more than 0.3 radians away both directly and across the
            // 2π wrap. For example, 6.2 against 0.05 differs by 6.15 directly but about 0.13
            // across, so it passes.
            var dif = Math.Abs(templateAngle - step.Angle);
            return dif > 0.3 && 2 * Math.PI - dif > 0.3;
        }

        #endregion

    }
}
