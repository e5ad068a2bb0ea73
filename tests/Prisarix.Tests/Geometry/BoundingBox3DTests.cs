using System;
using Prisarix.Geometry.Objects;
using Prisarix.ValueObjects.Common;
using Xunit;

namespace Prisarix.Tests.Geometry
{
    /// <summary>
    /// Prisarix.Geometry's axis-aligned box: containment (boundary and 0.01 mm beyond it inside), the gap between two boxes (per-axis
    /// gaps joined Euclidean, overlapping axes adding nothing), merging starting from the empty box, and the ray test
    /// by slabs: a ray parallel to an axis (infinite inverse), one grazing a face (0 × ∞ = NaN), one starting inside and
    /// one pointing away.
    /// </summary>
    public sealed class BoundingBox3DTests
    {
        private static Position3D At(double x, double y, double z) => new Position3D(Coordinate.FromM(x), Coordinate.FromM(y), Coordinate.FromM(z));

        private static readonly BoundingBox3D UnitBox = new BoundingBox3D(At(1, 1, 1), At(0, 0, 0));

        [Fact]
        public void Containment_gaps_and_merging()
        {
            Assert.True(UnitBox.IsInside(At(1, 0, 0.5)));
            Assert.True(UnitBox.IsInside(At(1.000005, 0.5, -0.000005)));
            Assert.False(UnitBox.IsInside(At(1.00002, 0.5, 0.5)));
            Assert.False(UnitBox.IsInside(At(0.5, 0.5, -0.1)));

            var far = new BoundingBox3D(At(5, 6, 2), At(4, 5, 0.5));
            Assert.Equal(5, UnitBox.DistanceTo(far).GetValueInM().Value, 12);
            Assert.Equal(5, far.DistanceTo(UnitBox).GetValueInM().Value, 12);
            Assert.Equal(0, UnitBox.DistanceTo(new BoundingBox3D(At(2, 2, 2), At(1, 0.5, -3))).GetValueInM().Value, 12);

            var merged = new BoundingBox3D().AddBoundingBox(far).AddBoundingBox(UnitBox);
            Assert.Equal(new BoundingBox3D(At(5, 6, 2), At(0, 0, 0)), merged);
            Assert.Equal(new BoundingBox3D(At(4, 2, 3), At(-1, 0, 1)), new BoundingBox3D(new[] { At(4, 0, 1), At(-1, 2, 3), At(0, 1, 2) }));
            Assert.Throws<ArgumentException>(() => new BoundingBox3D(At(0, 0, 0), At(0, 1, 0)));
        }

        [Fact]
        public void Rays_hit_by_slabs()
        {
            Assert.True(UnitBox.HasIntersectWithRay(new Vector3D(-1, 0.5, 0.5), new Vector3D(1, 0, 0)));
            Assert.False(UnitBox.HasIntersectWithRay(new Vector3D(-1, 2, 0.5), new Vector3D(1, 0, 0)));
            Assert.True(UnitBox.HasIntersectWithRay(new Vector3D(-1, 0, 0.5), new Vector3D(1, 0, 0)));   // along a face
            Assert.False(UnitBox.HasIntersectWithRay(new Vector3D(2, 0.5, 0.5), new Vector3D(1, 0, 0)));  // box behind
            Assert.True(UnitBox.HasIntersectWithRay(new Vector3D(2, 0.5, 0.5), new Vector3D(-3, 0, 0)));
            Assert.True(UnitBox.HasIntersectWithRay(new Vector3D(0.5, 0.5, 0.5), new Vector3D(1, 1, 1))); // from inside
            Assert.True(UnitBox.HasIntersectWithRay(new Vector3D(-1, -1, -1), new Vector3D(1, 1, 1)));
            Assert.False(UnitBox.HasIntersectWithRay(new Vector3D(-1, -1, 0.5), new Vector3D(1, -1, 0)));
            Assert.False(UnitBox.HasIntersectWithRay(new Vector3D(-1, 0.5, 3), new Vector3D(1, 0, 1)));   // passes over
            Assert.True(UnitBox.HasIntersectWithRay(new Vector3D(-1, 0.5, 3), new Vector3D(1, 0, -1.5)));
        }
    }
}
