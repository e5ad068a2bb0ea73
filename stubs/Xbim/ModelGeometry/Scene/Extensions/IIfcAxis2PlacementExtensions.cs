// Stand-in for Xbim, written from the callers: the matrix of an axis placement.
using System;
using Xbim.Common.Geometry;
using Xbim.Ifc4.Interfaces;

namespace Xbim.ModelGeometry.Scene.Extensions
{
    public static class IIfcAxis2PlacementExtensions
    {
        /// <summary>
        /// Rows X, Y, Z of the placement's axes, and its location as offset: Z is the Axis (default
        /// 0,0,1), X the RefDirection made normal to Z (default 1,0,0), Y = Z × X.
        /// </summary>
        public static XbimMatrix3D ToMatrix3D(this IIfcAxis2Placement3D placement)
        {
            if (placement == null)
                throw new ArgumentNullException(nameof(placement));
            var z = Normalize(Ratios(placement.Axis, 0, 0, 1));
            var reference = Ratios(placement.RefDirection, 1, 0, 0);
            var dot = reference[0] * z[0] + reference[1] * z[1] + reference[2] * z[2];
            var x = Normalize(new[] { reference[0] - dot * z[0], reference[1] - dot * z[1], reference[2] - dot * z[2] });
            if (double.IsNaN(x[0]))
                x = Normalize(Math.Abs(z[0]) < 0.9 ? Cross(new[] { 0.0, 1, 0 }, z) : Cross(new[] { 0.0, 0, 1 }, z));
            var y = Cross(z, x);
            var location = Location(placement.Location);
            return new XbimMatrix3D(x[0], x[1], x[2], 0, y[0], y[1], y[2], 0, z[0], z[1], z[2], 0,
                                    location[0], location[1], location[2], 1);
        }

        /// <summary>
        /// A 2D placement in the XY plane: X from the RefDirection (default 1,0), Y turned 90° from it.
        /// </summary>
        public static XbimMatrix3D ToMatrix3D(this IIfcAxis2Placement2D placement)
        {
            if (placement == null)
                throw new ArgumentNullException(nameof(placement));
            var x = Normalize(Ratios(placement.RefDirection, 1, 0, 0));
            var location = Location(placement.Location);
            return new XbimMatrix3D(x[0], x[1], 0, 0, -x[1], x[0], 0, 0, 0, 0, 1, 0,
                                    location[0], location[1], 0, 1);
        }

        private static double[] Ratios(IIfcDirection direction, double x, double y, double z)
        {
            if (direction == null || direction.DirectionRatios.Count < 2)
                return new[] { x, y, z };
            var ratios = direction.DirectionRatios;
            return new[] { (double)ratios[0], (double)ratios[1], ratios.Count > 2 ? (double)ratios[2] : 0.0 };
        }

        private static double[] Location(IIfcCartesianPoint point)
        {
            if (point == null)
                return new[] { 0.0, 0, 0 };
            return new[] { Coordinate(point.X), Coordinate(point.Y), Coordinate(point.Z) };
        }

        private static double Coordinate(double value) => double.IsNaN(value) ? 0 : value;

        private static double[] Normalize(double[] v)
        {
            var length = Math.Sqrt(v[0] * v[0] + v[1] * v[1] + v[2] * v[2]);
            return length == 0 ? new[] { double.NaN, double.NaN, double.NaN } : new[] { v[0] / length, v[1] / length, v[2] / length };
        }

        private static double[] Cross(double[] a, double[] b)
            => new[] { a[1] * b[2] - a[2] * b[1], a[2] * b[0] - a[0] * b[2], a[0] * b[1] - a[1] * b[0] };
    }
}
