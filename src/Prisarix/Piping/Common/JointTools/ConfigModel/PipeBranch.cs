/*
 * Immutable description of one pipe run leading into a joint. It holds the pipe, two distinct
 * points, the unit direction from base to end, the segment the run belongs to and a flow
 * direction. SetGap forwards both points to the segment, and GetMovedCopy builds a shifted branch.
 */
using Prisarix.Acad.SlopeTraceKit;
using Prisarix.Piping.Common.Pipes;
using Prisarix.Utils.Point3d;
using Prisarix.WS.DbObjects;

namespace Prisarix.Piping.Common.JointTools.ConfigModel
{
    /// <summary>
    /// Траектория (Проход), идущая на соединение.
    /// </summary>
    public sealed class PipeBranch : IPipeBranch
    {
        /// <inheritdoc />
        public PipeBranch(IDbPipe pipe, Point3d basePoint, Point3d endPoint, ISystemSegmentThread segment, PipeBranchFlowDirection flowDirection = PipeBranchFlowDirection.Unknown)
        {
            Guard.ThrowIf.Argument.IsNull(pipe, nameof(pipe));
            Guard.ThrowIf.Argument.IsNull(segment, nameof(segment));
            // Equal points would give a zero vector with no direction, so they are rejected before
            // Normalize runs.
            Guard.ThrowIf.Precondition.Failed(basePoint != endPoint, "basePoint != endPoint");
            Pipe = pipe;
            BasePoint = basePoint;
            EndPoint = endPoint;
            // For example, base (0,0,0) and end (0,0,5) give direction (0,0,1).
            Direction = (endPoint - basePoint).Normalize();
            Segment = segment;
            FlowDirection = flowDirection;
        }

        /// <inheritdoc />
        public IDbPipe Pipe { get; }

        /// <inheritdoc />
        public Point3d BasePoint { get; }

        /// <inheritdoc />
        public Point3d EndPoint { get; }

        /// <inheritdoc />
        public Point3d Direction { get; }

        /// <inheritdoc />
        public PipeBranchFlowDirection FlowDirection { get; }

        /// <inheritdoc />
        public ISystemSegmentThread Segment { get; }

        /// <inheritdoc />
        public void SetGap(double gapSize)
        {
            // The segment receives this branch's two points together with the gap size.
            Segment.SetGap(BasePoint, EndPoint, gapSize);
        }


        /// <inheritdoc />
        public PipeBranch GetMovedCopy(Point3d translation)
        {
            // Both points move by the same vector, so Direction is unchanged. The copy reuses the
            // same pipe and segment objects.
            return new PipeBranch(Pipe, BasePoint + translation, EndPoint + translation, Segment, FlowDirection);
        }
    }
}
