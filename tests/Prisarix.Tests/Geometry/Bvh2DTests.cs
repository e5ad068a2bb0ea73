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
    /// Prisarix.Common.ValueObjects.Geometry's plane copy of the bounding volume hierarchy (Bvh2D, its own code): a box query reports exactly the stored
    /// rectangles it overlaps, for a tree built at once and one grown by Add, after moves (refit or re-insertion) and a
    /// removal.
    /// </summary>
    public sealed class Bvh2DTests
    {
        [Fact]
        public void The_plane_tree_answers_as_a_full_search()
        {
            BoundingBox2D Box2(double x, double y, double size) =>
                BoundingBox2D.Create(new Position2D(x.FromMeter(), y.FromMeter()), new Position2D((x + size).FromMeter(), (y + size).FromMeter()));

            var random = new Random(8);
            var boxes = Enumerable.Range(0, 150).ToDictionary(i => i, _ => Box2(random.NextDouble() * 100, random.NextDouble() * 100, 1 + random.NextDouble() * 4));
            var built = new Bvh2D<int>(boxes.Select(p => new BvhValue2D<int>(p.Key, p.Value)));
            var grown = new Bvh2D<int>();
            foreach (var pair in boxes)
                grown.Add(pair.Key, pair.Value);
            for (var i = 0; i < 30; i++)
            {
                boxes[i] = i % 2 == 0 ? Box2(boxes[i].Min.X.ValueInMeter() + 0.1, boxes[i].Min.Y.ValueInMeter(), 2) : Box2(100 - i, i, 3);
                built.AddOrUpdate(i, boxes[i]);
                grown.AddOrUpdate(i, boxes[i]);
            }

            Assert.True(built.Remove(40) && grown.Remove(40) && boxes.Remove(40));
            for (var q = 0; q < 20; q++)
            {
                var query = Box2(random.NextDouble() * 100, random.NextDouble() * 100, 8);
                var expected = boxes.Where(p => p.Value.Intersects(query)).Select(p => p.Key).OrderBy(v => v).ToArray();
                foreach (var bvh in new[] { built, grown })
                {
                    var found = new List<int>();
                    bvh.Traverse(query, found.Add);
                    Assert.Equal(expected, found.OrderBy(v => v).ToArray());
                }
            }
        }
    }
}
