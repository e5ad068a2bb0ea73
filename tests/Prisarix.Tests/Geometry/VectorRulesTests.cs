using System;
using Prisarix.Geometry;
using Prisarix.Geometry.Objects;
using Prisarix.ValueObjects.Common;
using Xunit;

namespace Prisarix.Tests.Geometry
{
    /// <summary>
    /// Prisarix.Geometry's vector rules that the model exchange and CAE parts rest on: lengths of very small and very large vectors
    /// (rescaled instead of under- or overflowing), angles (unsigned, a zero vector giving 0; full turn of a point read
    /// counter-clockwise in [0, 2π)), rotation about an axis by the right-hand rule, codirection (parallel, not opposite,
    /// never a zero vector), the projection on a plane, moving a position into another coordinate system, and dropping
    /// the middle points of straight runs of a polyline.
    /// </summary>
    public sealed class VectorRulesTests
    {
        private static Position3D At(double x, double y, double z) => new Position3D(Coordinate.FromM(x), Coordinate.FromM(y), Coordinate.FromM(z));

        [Fact]
        public void Lengths_and_angles()
        {
            Assert.Equal(5, new Vector3D(3e-200, 4e-200, 0).Length() / 1e-200, 12);
            Assert.Equal(5e200 / 1e200, new Vector3D(3e200, 0, 4e200).Length() / 1e200, 12);
            Assert.Equal(5e200 / 1e200, new Vector2D(-3e200, 4e200).Length() / 1e200, 12);
            Assert.True(new Vector3D(0.6, 0, 0.8).Equals(new Vector3D(3e200, 0, 4e200).GetNormalized(), 1e-15));
            Assert.Throws<DivideByZeroException>(() => Vector3D.Zero.GetNormalized());

            Assert.Equal(Math.PI, new Vector3D(1, 1, 0).AngleTo(new Vector3D(-2, -2, 0)).GetValueInRadians().Value, 6); // acos near -1
            Assert.Equal(0, new Vector3D(1, 0, 0).AngleTo(Vector3D.Zero).GetValueInRadians().Value, 12);
            Assert.Equal(3 * Math.PI / 4, new Vector2D(1, 0).AngleTo(new Vector2D(-1, -1)).GetValueInRadians().Value, 12);
            Assert.Equal(3 * Math.PI / 2, new Point2D(1, 1).AngleOfRotationTo(new Point2D(1, -4)).GetValueInRadians().Value, 12);
            Assert.Equal(Math.PI / 4, new Point2D(1, 1).AngleOfRotationTo(new Point2D(2, 2)).GetValueInRadians().Value, 12);
            Assert.True(Vector2D.XAxis.CrossProduct(Vector2D.YAxis) > 0);
            Assert.Equal(Vector3D.ZAxis, Vector3D.XAxis.CrossProduct(Vector3D.YAxis));
        }

        [Fact]
        public void Rotation_codirection_and_projection()
        {
            Assert.True(Vector3D.XAxis.Rotate(Vector3D.ZAxis, Angle.HalfPi).Equals(Vector3D.YAxis, 1e-12));
            Assert.True(Vector3D.YAxis.Rotate(new Vector3D(5, 0, 0), Angle.HalfPi).Equals(Vector3D.ZAxis, 1e-12));
            Assert.True(new Vector3D(1, 2, 3).Rotate(new Vector3D(1, 1, 1), Angle.FromDegrees(120)).Equals(new Vector3D(3, 1, 2), 1e-12));
            Assert.True(new Vector2D(1, 0).GetRotated(Angle.HalfPi).Equals(new Vector2D(0, 1), 1e-12));

            Assert.True(new Vector3D(1, 2, 3).IsCodirectional(new Vector3D(2, 4, 6)));
            Assert.False(new Vector3D(1, 2, 3).IsCodirectional(new Vector3D(-1, -2, -3)));
            Assert.False(new Vector3D(1, 0, 0).IsCodirectional(new Vector3D(1, 0.1, 0)));
            Assert.False(Vector3D.Zero.IsCodirectional(Vector3D.Zero));

            Assert.Equal(new Vector3D(1, 2, 0), new Vector3D(1, 2, 3).GetProjectionByNormal(Vector3D.ZAxis));
            Assert.Equal(Vector3D.Zero, new Vector3D(0, 0, 3).GetProjectionByNormal(Vector3D.ZAxis));
        }

        [Fact]
        public void Positions_in_another_system_and_straight_runs()
        {
            // The system's axes are turned 90° about Z and its origin is at (10, 0, 0).
            var turned = new CoordinateSystem3D(At(10, 0, 0), Vector3D.YAxis, -Vector3D.XAxis, Vector3D.ZAxis);
            Assert.True(At(2, 3, 4).ToNewCoordinateSystem(turned).Equals(At(7, 2, 4), Distance.FromMm(1e-6)));
            Assert.Equal(5, At(1, 1, 1).DistanceTo(At(4, 5, 1)).GetValueInM().Value, 12);
            Assert.True(At(0, 0, 0).Equals(At(3, 4, 0), Distance.FromM(5)));
            Assert.False(At(0, 0, 0).Equals(At(3, 4, 0), Distance.FromM(4.999)));

            var polyline = new[] { At(0, 0, 0), At(1, 0, 0), At(3, 0, 0), At(3, 2, 0), At(3, 2, 0), At(3, 5, 0), At(0, 5, 0) };
            Assert.Equal(new[] { At(0, 0, 0), At(3, 0, 0), At(3, 5, 0), At(0, 5, 0) }, polyline.RemoveRedundant());
            var twoPoints = new[] { At(0, 0, 0), At(1, 0, 0) };
            Assert.Same(twoPoints, twoPoints.RemoveRedundant());
        }
    }
}
