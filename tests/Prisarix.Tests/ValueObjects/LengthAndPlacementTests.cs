using System;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;
using Xunit;

namespace Prisarix.Tests.ValueObjects
{
    /// <summary>
    /// Prisarix.Common.ValueObjects' lengths, angles and boxes as the model exchange reads them: a Length is positive (below twice Meter.Epsilon,
    /// 0.2 mm, refused), its difference a plain Meter, its ratio non-negative, division by about zero refused; the length
    /// comparer truncates to its decimals (values in one step equal, with equal hashes); a principal angle stays in
    /// [0, 2π]; positions are equal within a distance (inclusive), one position for the positions' comparer within
    /// Meter.Epsilon (0.1 mm), and lie between two corners given in either order with that slack; a box turned by a
    /// placement is the box of its eight turned corners, and boxes touching at a face intersect.
    /// </summary>
    public sealed class LengthAndPlacementTests
    {
        private static Meter M(double value) => value.FromMeter();

        private static Position3D At(double x, double y, double z) => new Position3D(M(x), M(y), M(z));

        [Fact]
        public void Lengths_and_angles_keep_their_ranges()
        {
            var two = Length.CreateOrThrow(M(2));
            var three = Length.CreateOrThrow(M(3));
            Assert.Throws<ArgumentOutOfRangeException>(() => Length.CreateOrThrow(M(1.9e-4)));
            Assert.False(Length.TryCreate(M(-1), out _));
            Assert.True(Length.TryCreate(M(2e-4), out _));
            Assert.Equal(-1, (two - three).ValueInMeter(), 12);
            Assert.Equal(5, (two + three).Meter.ValueInMeter(), 12);
            Assert.Equal(Length.CreateOrThrow(M(3)), (two * three) / two);
            Assert.Equal(NonNegativeScalar.CreateOrThrow(1.5), three / two);
            Assert.Throws<DivideByZeroException>(() => two / 1e-6);
            Assert.True(two.Equals(Length.CreateOrThrow(M(2.001)), new LengthEpsilon(M(0.001))));
            Assert.False(two.Equals(Length.CreateOrThrow(M(2.0011)), new LengthEpsilon(M(0.001))));
            Assert.True(two.LessThan(Length.CreateOrThrow(M(2.01)), new LengthEpsilon(M(0.001))));
            Assert.False(two.LessThan(Length.CreateOrThrow(M(2.0005)), new LengthEpsilon(M(0.001))));

            var comparer = new LengthComparer();
            Assert.True(comparer.Equals(Length.CreateOrThrow(M(1.000009)), Length.CreateOrThrow(M(1.000001))));
            Assert.Equal(comparer.GetHashCode(Length.CreateOrThrow(M(1.000009))), comparer.GetHashCode(Length.CreateOrThrow(M(1.000001))));
            Assert.False(comparer.Equals(Length.CreateOrThrow(M(0.999999)), Length.CreateOrThrow(M(1.000001))));
            Assert.True(new LengthComparer(2).Equals(Length.CreateOrThrow(M(1.234)), Length.CreateOrThrow(M(1.239))));

            Assert.False(PrincipalAngle.TryCreate(new Radian() - Radian.Epsilon * 2, out _));
            Assert.True(PrincipalAngle.TryCreate(Radian.TwoPi, out _));
            Assert.False(PrincipalAngle.TryCreate(Radian.TwoPi + Radian.Epsilon * 2, out _));
            Assert.Equal(3 * Math.PI, (PrincipalAngle.TwoPi + PrincipalAngle.Pi).Radian.ValueInRadian(), 12);
            Assert.Equal(Math.PI / 4, PrincipalAngle.Atan2(1, 1).Radian.ValueInRadian(), 12);
            Assert.Throws<DivideByZeroException>(() => PrincipalAngle.Pi / PrincipalAngle.Zero);
            Assert.Throws<DivideByZeroException>(() => Angle.Pi / 1e-6);
            Assert.Equal(2, Angle.Pi / Angle.HalfPi, 12);
        }

        [Fact]
        public void Positions_and_boxes()
        {
            Assert.True(At(0, 0, 0).Equals(At(3, 4, 0), M(5)));
            Assert.False(At(0, 0, 0).Equals(At(3, 4, 0), M(4.999)));
            Assert.True(At(1, 2, 3).InInterval(At(2, 5, 3), At(0, 0, 3)));
            Assert.True(At(2 + 5e-5, 2, 3).InInterval(At(2, 5, 3), At(0, 0, 3)));
            Assert.False(At(2.001, 2, 3).InInterval(At(2, 5, 3), At(0, 0, 3)));
            Assert.Equal(new Vector3(1, 2, 2), (At(2, 3, 4) - At(1, 1, 2)) / M(1));

            // The comparer of positions that lists and dictionaries use: within Meter.Epsilon (0.1 mm) one position.
            var comparer = new PositionWithEpsilonComparer();
            Assert.True(comparer.Equals(At(2.00001, 3, 4), At(2.00003, 3, 4.00005)));
            Assert.Equal(comparer.GetHashCode(At(2.00001, 3, 4)), comparer.GetHashCode(At(2.00003, 3, 4.00005)));
            Assert.False(comparer.Equals(At(2.00001, 3, 4), At(2.0003, 3, 4)));

            var box = BoundingBox3D.Create(At(0, 0, 0), At(1, 1, 1));
            var turned45 = new TransformationMatrix(At(10, 0, 0), new Vector3(Math.Sqrt(0.5), Math.Sqrt(0.5), 0), new Vector3(-Math.Sqrt(0.5), Math.Sqrt(0.5), 0), Vector3.ZAxis);
            var moved = box.TransformBy(turned45);
            Assert.True(moved.Equals(BoundingBox3D.Create(At(10 - Math.Sqrt(0.5), 0, 0), At(10 + Math.Sqrt(0.5), Math.Sqrt(2), 1)), M(1e-9)));

            Assert.True(box.Intersects(BoundingBox3D.Create(At(1, 0, 0), At(2, 1, 1))));
            Assert.False(box.Intersects(BoundingBox3D.Create(At(1.001, 0, 0), At(2, 1, 1))));
            Assert.Equal(5, box.DistanceTo(BoundingBox3D.Create(At(4, 5, 0.5), At(5, 6, 2))).Meter.ValueInMeter(), 12);
            Assert.True(box.AddBoundingBox(BoundingBox3D.None).Equals(box));
            Assert.True(BoundingBox3D.Create(At(-1, 0, 0), At(2, 1, 1)).IsInside(box));
            Assert.False(box.IsInside(BoundingBox3D.Create(At(-1, 0, 0), At(2, 1, 1))));
        }

        [Fact]
        public void Positions_the_comparer_takes_for_one_are_one_entry_of_a_set()
        {
            // 0.02 mm apart, on either side of the 1 mm cells the hash once snapped to
            var positions = new System.Collections.Generic.HashSet<Position3D>(new PositionWithEpsilonComparer()) { At(2.00109, 3, 4), At(2.00111, 3, 4) };

            Assert.Single(positions);
        }
    }
}
