/*
 * Immutable pair of an insertion point and a scale factor, both fixed at construction.
 */
using Prisarix.Utils.Point3d;

namespace Prisarix.CAE.Report.Ugo
{
    public struct TransformData
    {
        public TransformData(Point3d pos, double scale)
        {
            Position = pos;
            Scale = scale;
        }


        public Point3d Position { get; }
        public double Scale { get; }
    }
}
