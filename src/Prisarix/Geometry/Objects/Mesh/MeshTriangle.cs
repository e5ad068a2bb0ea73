using System;
using System.Linq;
using JetBrains.Annotations;
using Prisarix.Extensions;

namespace Prisarix.Geometry.Objects.Mesh
{
    /// <summary>
    ///     Represent mesh-triangle
    /// </summary>
    [PublicAPI]
    public class MeshTriangle : IEquatable<MeshTriangle>
    {
        /// <summary>
        /// The d in the plane equation Normal · p + d = 0, which every vertex satisfies.
        /// </summary>
        private readonly double _planeConstant;

        /// <summary>
        ///     Triangle vertices
        /// </summary>
        [NotNull, ItemNotNull]
        public Vector3D[] Vertices { get; }

        /// <summary>
        ///     Triangle normal
        /// </summary>
        [NotNull]
        public Vector3D Normal { get; }

        /// <summary>
        ///     Triangle is valid form
        /// </summary>
        public bool IsValid => !Normal.IsZero;

        /// <summary>
        ///     Creates a new instance of <see cref="MeshTriangle"/>>
        /// </summary>
        /// <param name="vertex1">First vertex of triangle</param>
        /// <param name="vertex2">Second vertex of triangle</param>
        /// <param name="vertex3">Third vertex of triangle</param>
        public MeshTriangle(Vector3D vertex1, Vector3D vertex2, Vector3D vertex3)
        {
            // Vertex order sets the normal's direction and is part of Equals and GetHashCode.
            Vertices = new[] {vertex1, vertex2, vertex3};
            // Right-hand rule: the normal points toward the side from which the vertices appear
            // counter-clockwise. This cross product's length is twice the triangle's area.
            var normal = (vertex2 - vertex1).CrossProduct(vertex3 - vertex1);
            // Triangles whose doubled area is under 1e-5, such as collinear or coincident
            // vertices, get a zero normal and IsValid is false. Rays and segments then never hit
            // them, because direction * Normal is zero.
            Normal = normal.IsZero ? Vector3D.Zero : normal.GetNormalized();
            // Example: vertices on the plane z = 2 with Normal (0, 0, 1) give d = -2.
            _planeConstant = -vertex1 * Normal;
        }

        /// <summary>
        ///     Tries to find an intersection point with a ray
        /// </summary>
        /// <param name="origin">Ray origin</param>
        /// <param name="direction">Ray direction</param>
        /// <param name="intersectionPoint">Intersection point found</param>
        /// <param name="epsilon">Calculation epsilon</param>
        /// <returns>True if calculation was successful</returns>
        [Pure]
        public bool TryIntersectWithRay(
            Vector3D origin,
            Vector3D direction,
            out Point3D intersectionPoint,
            double epsilon = 1e-5)
        {
            // The plane hit comes first, then the inside test. intersectionPoint is Point3D.Zero
            // whenever the plane is missed.
            return TryIntersectRayWithPlane(origin, direction, epsilon, out intersectionPoint) &&
                   IsPointBelongTriangle(intersectionPoint.ToVector(), epsilon);
        }

        /// <summary>
        ///     Tries to find an intersection point with a segment
        /// </summary>
        /// <param name="start">Segment start</param>
        /// <param name="end">Segment end</param>
        /// <param name="intersectionPoint">Intersection point found</param>
        /// <param name="epsilon">Calculation epsilon</param>
        /// <returns>True if calculation was successful</returns>
        [Pure]
        public bool TryIntersectWithSegment(
            Point3D start,
            Point3D end,
            out Point3D intersectionPoint,
            double epsilon = 1e-5)
        {
            // direction is not normalized, so the ray parameter is 1 at end.
            var direction = end.ToVector() - start.ToVector();

            // The hit lies between start and end only when its offsets to the two ends have a
            // non-positive product. This check uses a fixed 1e-5 rather than epsilon.
            return TryIntersectRayWithPlane(start.ToVector(), direction, epsilon, out intersectionPoint) &&
                   ((start - intersectionPoint) * (end - intersectionPoint)).NegativeOrZero(1e-5) &&
                   IsPointBelongTriangle(intersectionPoint.ToVector(), epsilon);
        }

        private bool TryIntersectRayWithPlane(Vector3D origin, Vector3D direction, double epsilon, out Point3D intersectionPoint)
        {
            var directionToNormal = direction * Normal;

            // A ray parallel to the plane, or a degenerate triangle with zero normal, has no
            // single hit.
            if (directionToNormal.IsZero(epsilon))
            {
                intersectionPoint = Point3D.Zero;
                return false;
            }

            // t is measured in multiples of direction. Example: plane z = 0, origin (0, 0, 5) and
            // direction (0, 0, -1) give t = -(0 + 5) / -1 = 5 and the hit (0, 0, 0).
            var distanceToPoint = -(_planeConstant + Normal * origin) / directionToNormal;

            // Hits behind the origin, at it, or within epsilon of it are rejected, so a ray
            // starting on the triangle does not hit it. Epsilon here is in units of direction's
            // length.
            if (distanceToPoint.NegativeOrZero(epsilon))
            {
                intersectionPoint = Point3D.Zero;
                return false;
            }

            var pointInSpace = origin + direction * distanceToPoint;
            intersectionPoint = pointInSpace.ToPoint();
            return true;
        }

        private bool IsPointBelongTriangle(Vector3D point, double epsilon)
        {
            // A point is inside when, for every vertex, it lies on the same side of the opposite
            // edge as that vertex. Points on an edge count as inside.
            return IsSameSide(point, Vertices[0], Vertices[1], Vertices[2], epsilon) &&
                   IsSameSide(point, Vertices[1], Vertices[0], Vertices[2], epsilon) &&
                   IsSameSide(point, Vertices[2], Vertices[0], Vertices[1], epsilon);
        }

        private static bool IsSameSide(Vector3D point1, Vector3D point2, Vector3D axisPoint1, Vector3D axisPoint2, double epsilon)
        {
            var direction1 = axisPoint2 - axisPoint1;
            // The two cross products point the same way when both points are on the same side of
            // the edge line, making their dot product positive. The tolerance is absolute on this
            // product, which grows with the square of the edge length.
            var direction2 = direction1.CrossProduct(point1 - axisPoint1);
            var direction3 = direction1.CrossProduct(point2 - axisPoint1);
            return (direction2 * direction3).PositiveOrZero(epsilon);
        }

        /// <summary>
        ///     Tests whether the triangle intersects an axis-aligned box
        /// </summary>
        /// <param name="boundingBox">Bounding box for test</param>
        /// <param name="epsilon">Calculation epsilon</param>
        /// <returns>True if test was successful</returns>
        [Pure]
        public bool IsIntersectBox(BoundingBox3D boundingBox, double epsilon = 1e-5)
        {
            // Separating-axis test over 13 candidate axes: the 3 box face normals, the triangle
            // normal, and the 9 cross products of triangle edges with the coordinate axes. Any
            // axis where the projections are more than epsilon apart proves there is no
            // intersection.
            var min = boundingBox.MinVector;
            var max = boundingBox.MaxVector;
            // The eight corners of the box.
            var vertices = new[]
            {
                min, new Vector3D(min.X, min.Y, max.Z),
                new Vector3D(min.X, max.Y, min.Z), new Vector3D(min.X, max.Y, max.Z),
                new Vector3D(max.X, min.Y, min.Z), new Vector3D(max.X, max.Y, min.Z),
                new Vector3D(max.X, min.Y, max.Z), max
            };

            if (IsTriangleOutsideBoxEdge(min, max, v => v.X, Vector3D.XAxis, epsilon) ||
                IsTriangleOutsideBoxEdge(min, max, v => v.Y, Vector3D.YAxis, epsilon) ||
                IsTriangleOutsideBoxEdge(min, max, v => v.Z, Vector3D.ZAxis, epsilon))
            {
                return false;
            }

            // Every triangle vertex projects to this value on Normal, and the box reaches the
            // triangle's plane only if its projected interval contains it. For an invalid triangle
            // Normal is zero, so this test never separates.
            var normalS = Normal * Vertices[0];
            var boxProjection = Project(vertices, Normal);

            if (normalS - boxProjection.Max > epsilon || boxProjection.Min - normalS > epsilon)
            {
                return false;
            }

            var edge1 = Vertices[0] - Vertices[1];
            var edge2 = Vertices[1] - Vertices[2];
            var edge3 = Vertices[2] - Vertices[0];

            // An edge parallel to a coordinate axis yields a zero axis; both projections collapse
            // to 0, and that axis never separates. The axes are not normalized, so epsilon is
            // effectively scaled by their length.
            if (IsProjectionsDontIntersects(vertices, Vertices, edge1.CrossProduct(Vector3D.XAxis), epsilon) ||
                IsProjectionsDontIntersects(vertices, Vertices, edge1.CrossProduct(Vector3D.YAxis), epsilon) ||
                IsProjectionsDontIntersects(vertices, Vertices, edge1.CrossProduct(Vector3D.ZAxis), epsilon) ||
                IsProjectionsDontIntersects(vertices, Vertices, edge2.CrossProduct(Vector3D.XAxis), epsilon) ||
                IsProjectionsDontIntersects(vertices, Vertices, edge2.CrossProduct(Vector3D.YAxis), epsilon) ||
                IsProjectionsDontIntersects(vertices, Vertices, edge2.CrossProduct(Vector3D.ZAxis), epsilon) ||
                IsProjectionsDontIntersects(vertices, Vertices, edge3.CrossProduct(Vector3D.XAxis), epsilon) ||
                IsProjectionsDontIntersects(vertices, Vertices, edge3.CrossProduct(Vector3D.YAxis), epsilon) ||
                IsProjectionsDontIntersects(vertices, Vertices, edge3.CrossProduct(Vector3D.ZAxis), epsilon))
            {
                return false;
            }

            return true;
        }

        private static ProjectionResult Project([NotNull] [ItemNotNull] Vector3D[] points, Vector3D axis)
        {
            // Starts from an empty interval. With no points, ProjectionResult would reject min
            // above max, so callers always pass the three triangle vertices or the eight box
            // corners.
            var min = double.PositiveInfinity;
            var max = double.NegativeInfinity;
            foreach (var point in points)
            {
                var projectionValue = axis * point;
                if (projectionValue < min)
                {
                    min = projectionValue;
                }

                if (projectionValue > max)
                {
                    max = projectionValue;
                }
            }

            return new ProjectionResult(min, max);
        }

        private bool IsTriangleOutsideBoxEdge(
            Vector3D boundingBoxMin,
            Vector3D boundingBoxMax,
            Func<Vector3D, double> coordinateFunction,
            Vector3D axis,
            double epsilon)
        {
            var triangleProjection = Project(Vertices, axis);
            // Compares the triangle's extent along one coordinate with the box's [min, max] on it.
            // Touching within epsilon counts as overlap.
            return coordinateFunction(boundingBoxMin) - triangleProjection.Max > epsilon ||
                   triangleProjection.Min - coordinateFunction(boundingBoxMax) > epsilon;
        }

        private static bool IsProjectionsDontIntersects(
            Vector3D[] boxVertices, 
            Vector3D[] triangleVertices, 
            Vector3D axis, 
            double epsilon)
        {
            var boxProjection = Project(boxVertices, axis);
            var triangleProjection = Project(triangleVertices, axis);

            return triangleProjection.Min - boxProjection.Max > epsilon ||
                   boxProjection.Min - triangleProjection.Max > epsilon;
        }

        /// <summary>
        ///     Indicates whether the current object is equal to another object of the same type.
        /// </summary>
        /// <param name="other">An object to compare with this object.</param>
        /// <returns>
        ///     true if the current object is equal to the <paramref name="other" /> parameter; otherwise, false.
        /// </returns>
        [Pure]
        public bool Equals(MeshTriangle other)
        {
            if (other is null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Vertex order matters, so the same triangle with its vertices rotated is not equal.
            // Normal is derived from the vertices but is compared as well.
            return Vertices.SequenceEqual(other.Vertices) && Normal.Equals(other.Normal);
        }

        /// <summary>
        ///     Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="obj">The object to compare with the current object. </param>
        /// <returns>
        ///     true if the specified object  is equal to the current object; otherwise, false.
        /// </returns>
        [Pure]
        public override bool Equals(object obj)
        {
            if (obj is null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            return obj is MeshTriangle other && Equals(other);
        }

        /// <summary>
        ///     Returns the hash code for this instance.
        /// </summary>
        [Pure]
        public override int GetHashCode()
        {
            unchecked
            {
                var primeMultiplier = 397;
                // Order-dependent, matching the SequenceEqual in Equals.
                var hashCode = Vertices.Aggregate(0, (current, vertex) => current * 31 + vertex.GetHashCode());
                return (hashCode * primeMultiplier) ^ Normal.GetHashCode();
            }
        }
    }

    /// <summary>
    ///     Represent projection result
    /// </summary>
    public struct ProjectionResult
    {
        /// <summary>
        ///     Min value
        /// </summary>
        public double Min { get; }

        /// <summary>
        ///     Max value
        /// </summary>
        public double Max { get; }

        /// <summary>
        ///     Create a new instance of <see cref="ProjectionResult"/>
        /// </summary>
        /// <param name="min">Min value</param>
        /// <param name="max">Max value</param>
        public ProjectionResult(double min, double max)
        {
            // Min equal to Max is allowed, as when all projected points coincide on the axis.
            if (min > max)
            {
                throw new ArgumentException($"{nameof(max)} must be greather then {nameof(min)}");
            }

            Min = min;
            Max = max;
        }
    }
}
