/*
 * Immutable value holding a segment's start and end points together with the shift applied at each
 * end, all set once through the constructor.
 */
using Prisarix.Utils.Point3d;

namespace Prisarix.Acad
{
    public sealed class SectionTraceViewGap
    {
        public SectionTraceViewGap(Point3d startPoint, Point3d endPoint, double startGapShift, double endGapShift)
        {
            StartPoint = startPoint;
            EndPoint = endPoint;
            StartGapShift = startGapShift;
            EndGapShift = endGapShift;
        }

        public Point3d StartPoint { get; }

        public Point3d EndPoint { get; }

        public double StartGapShift { get; }

        public double EndGapShift { get; }
    }
}
