using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Common.ValueObjects.Geometry.BVH;
using Xunit;

namespace Prisarix.Tests.Geometry
{
    /// <summary>
    /// Prisarix.Common.ValueObjects.Geometry's bounding volume hierarchy: a box query reports exactly the stored boxes it overlaps (faces touching count),
    /// whether the tree was built at once from a list or grew by Add, and still after values were moved (AddOrUpdate,
    /// which refits or re-inserts) and removed. The tree's tolerance widens every stored box on all sides, so a point
    /// query finds a box within the tolerance of it and not beyond.
    /// </summary>
    public sealed class BvhTests
    {
        private static Position3D At(double x, double y, double z) => new Position3D(x.FromMeter(), y.FromMeter(), z.FromMeter());

        private static BoundingBox3D Box(double x, double y, double z, double size) => BoundingBox3D.Create(At(x, y, z), At(x + size, y + size, z + size));

        private static int[] Found(Bvh<int> bvh, BoundingBox3D query)
        {
            var found = new List<int>();
            bvh.Traverse(query, found.Add);
            return found.OrderBy(v => v).ToArray();
        }

        [Fact]
        public void Box_queries_find_the_overlapping_boxes_after_building_moving_and_removing()
        {
            var random = new Random(5);
            var boxes = Enumerable.Range(0, 200)
                                  .ToDictionary(i => i, _ => Box(random.NextDouble() * 100, random.NextDouble() * 100, random.NextDouble() * 10, 1 + random.NextDouble() * 4));
            var built = new Bvh<int>(boxes.Select(p => new BvhValue<int>(p.Key, p.Value)));
            var grown = new Bvh<int>();
            foreach (var pair in boxes)
                grown.Add(pair.Key, pair.Value);

            var queries = Enumerable.Range(0, 20).Select(_ => Box(random.NextDouble() * 100, random.NextDouble() * 100, 0, 8)).ToList();
            queries.Add(Box(-50, -50, -50, 200));

            void AssertAllQueries()
            {
                foreach (var query in queries)
                {
                    var expected = boxes.Where(p => p.Value.Intersects(query)).Select(p => p.Key).OrderBy(v => v).ToArray();
                    Assert.Equal(expected, Found(built, query));
                    Assert.Equal(expected, Found(grown, query));
                }
            }

            AssertAllQueries();

            // Move some boxes a little (refit) and some across the scene (re-insertion), drop others.
            for (var i = 0; i < 40; i++)
            {
                boxes[i] = i % 2 == 0 ? Box(boxes[i].Min.X.ValueInMeter() + 0.1, boxes[i].Min.Y.ValueInMeter(), 1, 2) : Box(100 - i, i, 5, 3);
                built.AddOrUpdate(i, boxes[i]);
                grown.AddOrUpdate(i, boxes[i]);
            }

            foreach (var removed in new[] { 50, 51, 120, 199 })
            {
                Assert.True(built.Remove(removed));
                Assert.True(grown.Remove(removed));
                boxes.Remove(removed);
            }

            Assert.False(built.Remove(50));
            Assert.Equal(boxes.Count, built.Count);
            AssertAllQueries();

            // Touching faces count as overlapping.
            var touching = new Bvh<int>();
            touching.Add(1, Box(0, 0, 0, 1));
            Assert.Equal(new[] { 1 }, Found(touching, Box(1, 0, 0, 1)));
        }

        [Fact]
        public void The_tolerance_widens_the_stored_boxes_for_point_queries()
        {
            var bvh = new Bvh<int>(0.5.FromMeter());
            bvh.Add(1, Box(0, 0, 0, 1));
            bvh.Add(2, Box(10, 0, 0, 1));

            var found = new List<int>();
            bvh.Traverse(At(1.3, 0.5, 0.5), found.Add);
            bvh.Traverse(At(9.6, 1.4, 1.4), found.Add);
            bvh.Traverse(At(5, 0.5, 0.5), found.Add);
            bvh.Traverse(At(-0.7, 0.5, 0.5), found.Add);
            Assert.Equal(new[] { 1, 2 }, found);

            Assert.Empty(Found(new Bvh<int>(), Box(0, 0, 0, 1)));
        }
    }
}
