using System;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;
using Xunit;

namespace Prisarix.Tests.ValueObjects
{
    /// <summary>
    /// Prisarix.Common.ValueObjects' rotations: the quaternion read from a placement gives back the placement's axes in each of its four
    /// branches (positive trace, and a half turn about X, Y or Z, where one diagonal element leads), agrees with the
    /// quaternion made from an axis and an angle, and composes like the turns it stands for; Euler angles taken from a
    /// placement made of them come back unchanged.
    /// </summary>
    public sealed class RotationTests
    {
        private static Angle Degrees(double value) => new Angle(ValueObjectsAccess.Radian.FromDegree(value));

        private static void Near(Vector3 expected, Vector3 actual) =>
            Assert.True((expected - actual).Length() < 1e-9, $"expected {expected}, got {actual}");

        private static TransformationMatrixStruct Turn(Vector3 axis, double degrees) =>
            TransformationMatrixStruct.Identity.RotateCoordinateSystem(axis, Degrees(degrees));

        [Fact]
        public void Quaternions_and_euler_angles_give_back_the_placement()
        {
            var cases = new[]
            {
                (new Vector3(1, 2, 3), 40.0), (Vector3.XAxis, 180.0), (Vector3.YAxis, 180.0), (Vector3.ZAxis, 180.0),
                (new Vector3(1, -1, 0.2), 170.0), (new Vector3(0.1, 0.3, -1), 200.0),
            };
            foreach (var (axis, degrees) in cases)
            {
                var matrix = Turn(axis, degrees);
                var quaternion = UnitQuaternion.Create(matrix);
                Near(matrix.XAxis(), quaternion.XAxis());
                Near(matrix.YAxis(), quaternion.YAxis());
                Near(matrix.ZAxis(), quaternion.ZAxis());

                var fromAxis = UnitQuaternion.Create(axis, Degrees(degrees));
                Near(matrix.XAxis(), fromAxis.XAxis());
                Near(matrix.ZAxis(), fromAxis.ZAxis());
                Near(Vector3.XAxis, (fromAxis * fromAxis.Inverse()).XAxis());
            }

            // Two turns about Z add up.
            var both = UnitQuaternion.Create(Vector3.ZAxis, Degrees(30)) * UnitQuaternion.Create(Vector3.ZAxis, Degrees(60));
            Near(Vector3.YAxis, both.XAxis());

            foreach (var (x, y, z) in new[] { (10.0, 20.0, 30.0), (-45.0, 60.0, 170.0), (120.0, -80.0, -10.0) })
            {
                EulerAngles.Extract(EulerAngles.From(Degrees(x), Degrees(y), Degrees(z)), out var xAngle, out var yAngle, out var zAngle);
                Assert.Equal(x, xAngle.Radian.ValueInRadian() * 180 / Math.PI, 9);
                Assert.Equal(y, yAngle.Radian.ValueInRadian() * 180 / Math.PI, 9);
                Assert.Equal(z, zAngle.Radian.ValueInRadian() * 180 / Math.PI, 9);
            }

            // A turn about Z alone reads as that Z angle, negated (From and Extract both negate).
            EulerAngles.Extract(Turn(Vector3.ZAxis, 30), out var onlyX, out _, out var onlyZ);
            Assert.Equal(0, onlyX.Radian.ValueInRadian(), 12);
            Assert.Equal(-30, onlyZ.Radian.ValueInRadian() * 180 / Math.PI, 9);
        }
    }
}
