/*
 * Immutable result of MathUtils.GetInsertPointByPickPoint: the vertex index to insert at and the
 * point on the curve there.
 */
using Prisarix.Utils.Point3d;

namespace Prisarix.Utils
{
    public sealed class InsertedPoint
    {
        public InsertedPoint(int index, Point3d.Point3d pointOnCurve)
        {
            Index = index;
            PointOnCurve = pointOnCurve;
        }

        public int Index { get; }

        public Point3d.Point3d PointOnCurve { get; }

    }
}
