using System;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;
using Xunit;

namespace Prisarix.Tests.ValueObjects
{
    /// <summary>
    /// Prisarix.Common.ValueObjects' placement matrix (axes as columns and a translation), as the CAE publishers use it to place a child in its
    /// parent (parent.Inverse() * child): a position is mapped by the axes and then moved, a vector only turned; a product
    /// applies its right factor first; the inverse of a general (sheared, scaled) matrix undoes it, translation included;
    /// turning the system about a centre also turns its origin around that centre; flipping Z about X keeps it
    /// right-handed.
    /// </summary>
    public sealed class TransformationMatrixTests
    {
        private static Position3D At(double x, double y, double z) => new Position3D(x.FromMeter(), y.FromMeter(), z.FromMeter());

        private static void Near(Position3D expected, Position3D actual) =>
            Assert.True(expected.Equals(actual, 1e-9.FromMeter()), $"expected {expected.X} {expected.Y} {expected.Z}, got {actual.X} {actual.Y} {actual.Z}");

        private static void Near(Vector3 expected, Vector3 actual) =>
            Assert.True((expected - actual).Length() < 1e-9, $"expected {expected}, got {actual}");

        [Fact]
        public void Mapping_composition_and_inverse()
        {
            // Turned 90° about Z and moved to (10, 0, 0).
            TransformationMatrixStruct turned = new TransformationMatrix(At(10, 0, 0), Vector3.YAxis, -Vector3.XAxis, Vector3.ZAxis);
            Near(At(7, 2, 4), At(2, 3, 4) * turned);
            Near(new Vector3(-3, 2, 4), new Vector3(2, 3, 4) * turned);
            Assert.Equal(1, turned.Determinant, 12);

            // Sheared and scaled: rows (2 1 0), (0 3 1), (0 0 4).
            TransformationMatrixStruct general = new TransformationMatrix(At(1, -2, 3), new Vector3(2, 0, 0), new Vector3(1, 3, 0), new Vector3(0, 1, 4));
            Assert.Equal(24, general.Determinant, 12);
            Near(At(1 + 2 + 3, -2 + 9 + 1, 3 + 4), At(1, 3, 1) * general);

            // A product applies its right factor first.
            Near(At(1, 3, 1) * general * turned, At(1, 3, 1) * (turned * general));
            Near(At(1, 3, 1) * turned * general, At(1, 3, 1) * (general * turned));

            var inverse = general.Inverse();
            Assert.Equal(1.0 / 24, inverse.Determinant, 12);
            foreach (var point in new[] { At(0, 0, 0), At(1, 3, 1), At(-5, 2.5, 7) })
            {
                Near(point, point * general * inverse);
                Near(point, point * inverse * general);
            }

            var identity = general * inverse;
            Near(Vector3.XAxis, identity.XAxis());
            Near(Vector3.YAxis, identity.YAxis());
            Near(Vector3.ZAxis, identity.ZAxis());
            Near(Position3D.Zero, identity.Translation);
            Assert.ThrowsAny<Exception>(() => new TransformationMatrix(At(0, 0, 0), Vector3.XAxis, Vector3.XAxis, Vector3.ZAxis).Inverse());
        }

        [Fact]
        public void Turning_about_a_centre_and_flipping()
        {
            var at = new TransformationMatrix(At(3, 1, 0), Vector3.XAxis, Vector3.YAxis, Vector3.ZAxis);
            var turned = at.RotateCoordinateSystem(At(2, 1, 0), Vector3.ZAxis, Angle.HalfPi);
            Near(At(2, 2, 0), turned.Translation);
            Near(Vector3.YAxis, turned.XAxis());
            Near(-Vector3.XAxis, turned.YAxis());
            Near(Vector3.ZAxis, turned.ZAxis());
            Near(At(3, 1, 0), at.RotateCoordinateSystem(Vector3.ZAxis, Angle.HalfPi).Translation);

            Near(new Vector3(3, 1, 2), new Vector3(1, 2, 3).Rotate(new Vector3(1, 1, 1), new Angle(ValueObjectsAccess.Radian.FromDegree(120))));

            var flipped = at.RevertZDirectionAroundX();
            Near(-Vector3.ZAxis, flipped.ZAxis());
            Near(-Vector3.YAxis, flipped.YAxis());
            Assert.Equal(1, flipped.Determinant, 12);

            Assert.True(at == new TransformationMatrix(At(3, 1, 0), Vector3.XAxis, Vector3.YAxis, Vector3.ZAxis));
            Assert.False(at == null);
            Assert.True((TransformationMatrix)null == null);
            Assert.False(at.Equals(flipped));
        }
    }
}
