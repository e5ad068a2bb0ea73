using Prisarix.Geometry.Objects;
using Prisarix.Geometry.Objects.Mesh;
using Prisarix.ValueObjects.Common;
using Xunit;

namespace Prisarix.Tests.Geometry
{
    /// <summary>
    /// Prisarix.Geometry's mesh triangle, which the model exchange gets from triangulated solids: a ray hits it from either side, on
    /// an edge too, but not behind its origin, not parallel, not from a start on the triangle; a segment hits only when
    /// it reaches the plane; a box meets it unless one of the separating axes parts them (the box's faces, the
    /// triangle's plane, and the edge-cross axes for a box beside the slanted edge inside the triangle's extent); a
    /// triangle of collinear points is invalid and never hit.
    /// </summary>
    public sealed class MeshTriangleTests
    {
        private static readonly MeshTriangle Triangle = new MeshTriangle(new Vector3D(0, 0, 0), new Vector3D(4, 0, 0), new Vector3D(0, 4, 0));

        private static BoundingBox3D Box(double x1, double y1, double z1, double x2, double y2, double z2) =>
            new BoundingBox3D(new Position3D(Coordinate.FromM(x2), Coordinate.FromM(y2), Coordinate.FromM(z2)),
                              new Position3D(Coordinate.FromM(x1), Coordinate.FromM(y1), Coordinate.FromM(z1)));

        [Fact]
        public void Rays_and_segments()
        {
            Assert.Equal(Vector3D.ZAxis, Triangle.Normal);
            Assert.True(Triangle.TryIntersectWithRay(new Vector3D(1, 1, 5), new Vector3D(0, 0, -1), out var hit));
            Assert.True(hit.Equals(new Point3D(1, 1, 0), 1e-12));
            Assert.True(Triangle.TryIntersectWithRay(new Vector3D(1, 1, -5), new Vector3D(0, 0, 2), out _));
            Assert.True(Triangle.TryIntersectWithRay(new Vector3D(2, 2, 5), new Vector3D(0, 0, -1), out _));    // on the slanted edge
            Assert.True(Triangle.TryIntersectWithRay(new Vector3D(-1, 1, 1), new Vector3D(1, 0, -1), out hit)); // slanted ray
            Assert.True(hit.Equals(new Point3D(0, 1, 0), 1e-12));
            Assert.False(Triangle.TryIntersectWithRay(new Vector3D(3, 3, 5), new Vector3D(0, 0, -1), out _));   // beyond the edge
            Assert.False(Triangle.TryIntersectWithRay(new Vector3D(1, 1, 5), new Vector3D(0, 0, 1), out _));    // behind
            Assert.False(Triangle.TryIntersectWithRay(new Vector3D(1, 1, 1), new Vector3D(1, 0, 0), out _));    // parallel
            Assert.False(Triangle.TryIntersectWithRay(new Vector3D(1, 1, 0), new Vector3D(0, 0, -1), out _));   // starts on it

            Assert.True(Triangle.TryIntersectWithSegment(new Point3D(1, 1, 5), new Point3D(1, 1, -1), out hit));
            Assert.True(hit.Equals(new Point3D(1, 1, 0), 1e-12));
            Assert.True(Triangle.TryIntersectWithSegment(new Point3D(1, 1, 5), new Point3D(1, 1, 0), out _));
            Assert.False(Triangle.TryIntersectWithSegment(new Point3D(1, 1, 5), new Point3D(1, 1, 1), out _));

            var collinear = new MeshTriangle(new Vector3D(0, 0, 0), new Vector3D(1, 1, 1), new Vector3D(2, 2, 2));
            Assert.False(collinear.IsValid);
            Assert.False(collinear.TryIntersectWithRay(new Vector3D(1, 1, 5), new Vector3D(0, 0, -1), out _));
        }

        [Fact]
        public void Boxes_are_parted_by_a_separating_axis()
        {
            Assert.True(Triangle.IsIntersectBox(Box(0.5, 0.5, -1, 1, 1, 1)));
            Assert.True(Triangle.IsIntersectBox(Box(2, 2, -1, 3, 3, 1)));      // touches the slanted edge at (2, 2)
            Assert.True(Triangle.IsIntersectBox(Box(-1, -1, 0, 5, 5, 2)));     // the box's bottom face on the plane
            Assert.False(Triangle.IsIntersectBox(Box(3, 3, -1, 4, 4, 1)));     // inside the extent, beyond the edge
            Assert.False(Triangle.IsIntersectBox(Box(0.5, 0.5, 0.5, 1, 1, 1))); // above the plane
            Assert.False(Triangle.IsIntersectBox(Box(5, 0, -1, 6, 1, 1)));     // beside it along X
        }
    }
}
