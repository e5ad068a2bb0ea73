using Prisarix.Geometry.Objects;
using Xunit;

namespace Prisarix.Tests.Geometry
{
    /// <summary>
    /// Prisarix.Geometry's point sets and dictionaries keyed by coordinates within 1e-5: a point within the tolerance of a stored one
    /// on every axis is the same point (not added again, found, the first object kept, read back at the stored
    /// coordinates), one that differs on any single axis is another; the contents come out ordered by X, then Y, then Z.
    /// </summary>
    public sealed class PointCollectionsTests
    {
        [Fact]
        public void Points_within_the_tolerance_are_one_key()
        {
            var set = new Point2DHashSet();
            Assert.True(set.Add(new Point2D(1, 2)));
            Assert.False(set.Add(new Point2D(1.000001, 2.000009)));
            Assert.True(set.Add(new Point2D(1.000001, 3)));
            Assert.True(set.Add(new Point2D(1, 2.0001)));
            Assert.True(set.Add(new Point2D(-5, 2)));
            Assert.True(set.Contains(new Point2D(0.999995, 2.000005)));
            Assert.False(set.Contains(new Point2D(1, 2.00005)));
            Assert.Equal(4, set.Count);
            Assert.Equal(new[] { new Point2D(-5, 2), new Point2D(1, 2), new Point2D(1, 2.0001), new Point2D(1, 3) }, set.GetObjects());

            var dictionary = new Point3DDictionary<string>();
            Assert.True(dictionary.Add(new Point3D(0, 0, 1), "a"));
            Assert.False(dictionary.Add(new Point3D(0.000001, 0, 1.000001), "b"));
            Assert.True(dictionary.Add(new Point3D(0, 0, 0), "c"));
            Assert.True(dictionary.Add(new Point3D(0, -1, 5), "d"));
            Assert.Equal("a", dictionary[new Point3D(-0.000002, 0.000002, 1)]);
            Assert.Null(dictionary[new Point3D(0, 0, 1.001)]);
            Assert.Null(dictionary[new Point3D(7, 0, 1)]);
            Assert.Equal(3, dictionary.Count);
            Assert.Equal(new[] { "d", "c", "a" }, dictionary.GetObjects());
        }
    }
}
